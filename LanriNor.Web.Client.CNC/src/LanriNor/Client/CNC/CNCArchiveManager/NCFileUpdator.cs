/*
 * Renders an editor for one NC file and reports edits and saves through a shared props object.
 * ncFileUpdator emits a DIComponent, keyed by the folder-file entry, whose render function is
 * EditorInitializer. EditorInitializer creates the per-editor cells (content state, saving flag,
 * editor reference, read-only flag), installs a SaveFileFunc as props.save and schedules the first
 * server load after the first render. The view then binds on the content state and the saving flag
 * to draw a loader region followed by a keyed Monaco editor. Closures are written as small
 * classes, and each write to an adaptive cell runs inside a transaction.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using BlazorMonaco.Editor;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using LanriNor.Share.CNC;
using LanriNor.Client.Share;
using LanriNor.Client.Components;
using Path = System.IO.Path;
using I18n = Fun.Blazor.I18n.I18n;

namespace LanriNor.Client.CNC.CNCArchiveManager;

public static partial class NCFileUpdator
{
    /// <summary>
    /// Gives the text shown in a preview for raw file bytes: the decoded text when decoding
    /// succeeds, otherwise a translated message that the file cannot be previewed.
    /// </summary>
    internal static string GetPreviewContent(I18n i18n, byte[] x)
    {
        // The decoder returns a value option, so a failed decode shows up as ValueNone and not as
        // an exception.
        FSharpValueOption<string> preview = global::Utils.DecodeText(x, FSharpOption<bool>.Some(true));
        if (preview.IsSome)
        {
            return preview.Item;
        }
        return i18n.tran("Widgets.CNCArchive.NCFileNotPreviewable");
    }

    /// <summary>
    /// Replaces the content state inside a transaction so that adaptive views depending on
    /// fileContent are marked out of date and recompute.
    /// </summary>
    internal static void SetFileContent(ChangeableValue<LoadingState<string>> fileContent, LoadingState<string> state)
    {
        TransactionModule.transact<Unit>(new SetFileContentAction(fileContent, state));
    }

    /// <summary>
    /// Resets the editor for a fresh load: clears the "changed" flag, calls the hook with the
    /// folder number, then starts a new server load. Neither the hook call nor the load is awaited,
    /// so this returns before the content arrives.
    /// </summary>
    internal static void RefreshFileState(
        NCFolderObjectFile ncfolderObjectFile,
        bool checkBinary,
        NCFileUpdatorProps props,
        IComponentHook hook,
        AppHttpClientExtensions.AppHttpClient http,
        I18n i18n,
        NCObjectFile file,
        ChangeableValue<LoadingState<string>> fileContent,
        FSharpRef<bool> isReadonly,
        Unit unit)
    {
        // The changed flag is cleared first, before the reload starts, so the text that comes back
        // counts as unchanged.
        TransactionModule.transact<Unit>(new ClearFlagAction(props.IsChangedValue));
        _ = Hooks.aty(hook, ncfolderObjectFile.NcfolderNr);
        // The unit argument is null because F# compiles unit as null.
        _ = LoadFromServer(checkBinary, http, i18n, file, fileContent, isReadonly, null);
    }

    /// <summary>
    /// Entry point for the view. All state is created later, inside EditorInitializer, when the DI
    /// component first renders.
    /// </summary>
    public static NodeRenderFragment ncFileUpdator(NCFolderObjectFile ncfolderObjectFile, bool checkBinary, NCFileUpdatorProps props)
    {
        return new NodeRenderFragment(new DIComponentRenderer(ncfolderObjectFile, checkBinary, props).Invoke);
    }

    /// <summary>
    /// Shared between the caller and the editor. The caller reads isChanged and calls save, and
    /// EditorInitializer replaces SaveHandler with its own SaveFileFunc, so a handler passed in
    /// here is only in place until the first render.
    /// </summary>
    [Serializable]
    public sealed class NCFileUpdatorProps
    {
        public FSharpFunc<Unit, Task<Unit>> SaveHandler;

        /// <summary>
        /// Set to true by ContentChangedHandler on every edit and set back to false by
        /// RefreshFileState before a reload.
        /// </summary>
        internal ChangeableValue<bool> IsChangedValue;

        public NCFileUpdatorProps(FSharpFunc<Unit, Task<Unit>> save, ChangeableValue<bool> isChanged)
        {
            SaveHandler = save;
            IsChangedValue = isChanged;
        }

        /// <summary>
        /// Has a setter because EditorInitializer writes the real save handler through it.
        /// </summary>
        public FSharpFunc<Unit, Task<Unit>> save
        {
            get => SaveHandler;
            set => SaveHandler = value;
        }

        public ChangeableValue<bool> isChanged => IsChangedValue;
    }

    /// <summary>
    /// Moves the content into a reloading state without losing the text on screen. For example,
    /// Loaded "G01" becomes Reloading "G01", while NotStartYet becomes plain Loading because there
    /// is no text to keep.
    /// </summary>
    [Serializable]
    internal sealed class ReloadContentAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<LoadingState<string>> fileContent;

        internal ReloadContentAction(ChangeableValue<LoadingState<string>> fileContent)
        {
            this.fileContent = fileContent;
        }

        public override Unit Invoke(Unit unit)
        {
            fileContent.Value = fileContent.Value switch
            {
                LoadingState<string>.Loaded loaded => LoadingState<string>.NewReloading(loaded.Item),
                LoadingState<string>.Reloading reloading => LoadingState<string>.NewReloading(reloading.Item),
                _ => LoadingState<string>.Loading
            };
            // F# unit is null in compiled form, so every FSharpFunc returning Unit here returns
            // null.
            return null;
        }
    }

    /// <summary>
    /// Transaction body used by SetFileContent; it overwrites the state whatever the previous one
    /// was.
    /// </summary>
    [Serializable]
    internal sealed class SetFileContentAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<LoadingState<string>> fileContent;

        public LoadingState<string> state;

        internal SetFileContentAction(ChangeableValue<LoadingState<string>> fileContent, LoadingState<string> state)
        {
            this.fileContent = fileContent;
            this.state = state;
        }

        public override Unit Invoke(Unit unit)
        {
            fileContent.Value = state;
            return null;
        }
    }

    /// <summary>
    /// Callback for a finished text load: it wraps the text as Loaded, and SetFileContent opens its
    /// own transaction.
    /// </summary>
    [Serializable]
    internal sealed class LoadedTextHandler : FSharpFunc<string, Unit>
    {
        public ChangeableValue<LoadingState<string>> fileContent;

        internal LoadedTextHandler(ChangeableValue<LoadingState<string>> fileContent)
        {
            this.fileContent = fileContent;
        }

        public override Unit Invoke(string x)
        {
            SetFileContent(fileContent, LoadingState<string>.NewLoaded(x));
            return null;
        }
    }

    /// <summary>
    /// Captures what LoadFromServer needs so the load can be queued as a parameterless after-render
    /// task.
    /// </summary>
    [Serializable]
    internal sealed class LoadFileAsyncClosure : FSharpFunc<Unit, Task>
    {
        public bool checkBinary;
        public AppHttpClientExtensions.AppHttpClient http;
        public I18n i18n;
        public NCObjectFile file;
        public ChangeableValue<LoadingState<string>> fileContent;
        public FSharpRef<bool> isReadonly;

        internal LoadFileAsyncClosure(
            bool checkBinary,
            AppHttpClientExtensions.AppHttpClient http,
            I18n i18n,
            NCObjectFile file,
            ChangeableValue<LoadingState<string>> fileContent,
            FSharpRef<bool> isReadonly)
        {
            this.checkBinary = checkBinary;
            this.http = http;
            this.i18n = i18n;
            this.file = file;
            this.fileContent = fileContent;
            this.isReadonly = isReadonly;
        }

        /// <summary>
        /// Passes the task from LoadFromServer back to the hook's after-render queue.
        /// </summary>
        public override Task Invoke(Unit unit)
        {
            return LoadFromServer(checkBinary, http, i18n, file, fileContent, isReadonly, unit);
        }
    }

    /// <summary>
    /// Transaction body that turns on the saving flag, which makes ContentRegionRenderer show the
    /// loader.
    /// </summary>
    [Serializable]
    internal sealed class MarkSavingAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<bool> isSaving;

        internal MarkSavingAction(ChangeableValue<bool> isSaving)
        {
            this.isSaving = isSaving;
        }

        public override Unit Invoke(Unit unit)
        {
            isSaving.Value = true;
            return null;
        }
    }

    [Serializable]
    internal sealed partial class ClearFlagAction : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// Transaction body that sets the cell to false; RefreshFileState uses it on
        /// props.IsChangedValue.
        /// </summary>
        public ChangeableValue<bool> flag;

        public override Unit Invoke(Unit unit)
        {
            flag.Value = false;
            return null;
        }
    }

    /// <summary>
    /// Transaction body that turns off the saving flag and removes the loader shown by
    /// ContentRegionRenderer.
    /// </summary>
    [Serializable]
    internal sealed class ClearSavingAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<bool> isSaving;

        internal ClearSavingAction(ChangeableValue<bool> isSaving)
        {
            this.isSaving = isSaving;
        }

        public override Unit Invoke(Unit unit)
        {
            isSaving.Value = false;
            return null;
        }
    }

    [Serializable]
    internal sealed partial class SaveFileFunc : FSharpFunc<Unit, Task<Unit>>
    {
        /// <summary>
        /// The save handler installed into props.save. It holds the same cells that
        /// EditorInitializer created and that the view reads, so any state it changes is reflected
        /// in the rendered editor.
        /// </summary>
        public NCFolderObjectFile ncfolderObjectFile;
        public bool checkBinary;
        public NCFileUpdatorProps props;
        public IComponentHook hook;
        public AppHttpClientExtensions.AppHttpClient http;
        public CNCApi cncApi;
        public I18n i18n;
        public NCObjectFile file;
        public ChangeableValue<LoadingState<string>> fileContent;
        public ChangeableValue<bool> isSaving;
        public FSharpRef<FSharpOption<StandaloneCodeEditor>> editorRef;
        public FSharpRef<bool> isReadonly;

        internal SaveFileFunc(
            NCFolderObjectFile ncfolderObjectFile,
            bool checkBinary,
            NCFileUpdatorProps props,
            IComponentHook hook,
            AppHttpClientExtensions.AppHttpClient http,
            CNCApi cncApi,
            I18n i18n,
            NCObjectFile file,
            ChangeableValue<LoadingState<string>> fileContent,
            ChangeableValue<bool> isSaving,
            FSharpRef<FSharpOption<StandaloneCodeEditor>> editorRef,
            FSharpRef<bool> isReadonly)
        {
            this.ncfolderObjectFile = ncfolderObjectFile;
            this.checkBinary = checkBinary;
            this.props = props;
            this.hook = hook;
            this.http = http;
            this.cncApi = cncApi;
            this.i18n = i18n;
            this.file = file;
            this.fileContent = fileContent;
            this.isSaving = isSaving;
            this.editorRef = editorRef;
            this.isReadonly = isReadonly;
        }
    }

    /// <summary>
    /// Draws a linear loader while a save runs or while content is loading or reloading. In the
    /// Loaded and NotStartYet states with no save running, the region stays empty.
    /// </summary>
    [Serializable]
    internal sealed class ContentRegionRenderer
    {
        public LoadingState<string> fileContent;
        public bool isSaving;

        public ContentRegionRenderer(LoadingState<string> fileContent, bool isSaving)
        {
            this.fileContent = fileContent;
            this.isSaving = isSaving;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            // A region starts its own sequence-number space in Blazor, which is why the loader can
            // render at sequence 0 inside it.
            builder.OpenRegion(sequence);
            if (isSaving || fileContent.IsLoading || fileContent.IsReloading)
            {
                LanriNor.Client.Share.Loader.linearLoader.Invoke(comp, builder, 0);
            }
            builder.CloseRegion();
            // The region takes up one outer sequence number, so the caller continues at sequence +
            // 1.
            return sequence + 1;
        }
    }

    /// <summary>
    /// Builds the Monaco construction options when the editor instance is created, from the
    /// extension, the text captured for this render and the read-only cell.
    /// </summary>
    [Serializable]
    internal sealed class EditorOptionsFactory
    {
        public string fileExt;
        /// <summary>
        /// The ref cell is passed instead of its value, so CreateEditorOptions sees whatever the
        /// cell holds when it reads it, not when this factory was built.
        /// </summary>
        public FSharpRef<bool> isReadonly;
        public string contentStr;

        public EditorOptionsFactory(string fileExt, FSharpRef<bool> isReadonly, string contentStr)
        {
            this.fileExt = fileExt;
            this.isReadonly = isReadonly;
            this.contentStr = contentStr;
        }

        internal StandaloneEditorConstructionOptions Invoke(StandaloneCodeEditor editor)
        {
            return CreateEditorOptions(fileExt, contentStr, isReadonly, editor);
        }
    }

    /// <summary>
    /// Adds the options factory as the editor's ConstructionOptions parameter and takes up one
    /// sequence number.
    /// </summary>
    [Serializable]
    internal sealed class EditorOptionsAttributeRenderer
    {
        public Func<StandaloneCodeEditor, StandaloneEditorConstructionOptions> value;

        public EditorOptionsAttributeRenderer(Func<StandaloneCodeEditor, StandaloneEditorConstructionOptions> value)
        {
            this.value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "ConstructionOptions", value);
            return index + 1;
        }
    }

    /// <summary>
    /// Forwards to a wrapped attribute fragment unchanged, keeping the same index.
    /// </summary>
    [Serializable]
    internal sealed class InnerRenderWrapper
    {
        public AttrRenderFragment render;

        public InnerRenderWrapper(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render.Invoke(comp, builder, index);
        }
    }

    [Serializable]
    internal sealed partial class SetFlagAction : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// Transaction body that sets a flag cell to true; each editor content change uses it on
        /// props.IsChangedValue.
        /// </summary>
        public ChangeableValue<bool> flag;

        public override Unit Invoke(Unit unit)
        {
            flag.Value = true;
            return null;
        }
    }

    /// <summary>
    /// Handles Monaco's model-content-changed event by marking the file as changed. The event
    /// arguments are not inspected, so every edit, including undo, sets the flag.
    /// </summary>
    [Serializable]
    internal sealed class ContentChangedHandler
    {
        public NCFileUpdatorProps props;

        public ContentChangedHandler(NCFileUpdatorProps props)
        {
            this.props = props;
        }

        internal void Invoke(ModelContentChangedEvent args)
        {
            TransactionModule.transact<Unit>(new SetFlagAction(props.IsChangedValue));
        }
    }

    /// <summary>
    /// Renders the wrapped attributes, then adds the content-changed callback as the next
    /// attribute.
    /// </summary>
    [Serializable]
    internal sealed class ContentChangedAttributeRenderer
    {
        public NCFileUpdatorProps props;
        public AttrRenderFragment render;

        public ContentChangedAttributeRenderer(NCFileUpdatorProps props, AttrRenderFragment render)
        {
            this.props = props;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            // Creating the callback with comp as receiver makes Blazor re-render that component
            // after the handler runs.
            builder.AddAttribute(
                next,
                "OnDidChangeModelContent",
                EventCallback.Factory.Create<ModelContentChangedEvent>(comp, new Action<ModelContentChangedEvent>(new ContentChangedHandler(props).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Renders the wrapped attributes and then keys the open editor component. The key does not use
    /// a sequence number, so the index from the inner fragment is returned unchanged.
    /// </summary>
    [Serializable]
    internal sealed class KeyedRenderer
    {
        public AttrRenderFragment render;
        public int Key;

        public KeyedRenderer(AttrRenderFragment render, int key)
        {
            this.render = render;
            Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.SetKey(Key);
            return next;
        }
    }

    /// <summary>
    /// Stores the editor instance Blazor hands back for the component reference.
    /// </summary>
    [Serializable]
    internal sealed class EditorRefCapture
    {
        public FSharpRef<FSharpOption<StandaloneCodeEditor>> editorRef;

        public EditorRefCapture(FSharpRef<FSharpOption<StandaloneCodeEditor>> editorRef)
        {
            this.editorRef = editorRef;
        }

        internal void Invoke(object x)
        {
            // The capture is registered only inside the StandaloneCodeEditor frame, so the cast
            // matches the captured component.
            editorRef.Value = FSharpOption<StandaloneCodeEditor>.Some((StandaloneCodeEditor)x);
        }
    }

    /// <summary>
    /// Registers the reference capture for the editor, using one sequence number.
    /// </summary>
    [Serializable]
    internal sealed class EditorReferenceRenderer
    {
        public FSharpRef<FSharpOption<StandaloneCodeEditor>> editorRef;

        public EditorReferenceRenderer(FSharpRef<FSharpOption<StandaloneCodeEditor>> editorRef)
        {
            this.editorRef = editorRef;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddComponentReferenceCapture(index, new Action<object>(new EditorRefCapture(editorRef).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Opens the StandaloneCodeEditor component, adds its attributes and then its post-attribute
    /// frames. Blazor rejects attributes added after other frames, so the attributes must come
    /// before the reference capture.
    /// </summary>
    [Serializable]
    internal sealed class EditorComponentRenderer
    {
        public AttrRenderFragment attrs;
        public PostRenderFragment postRender;

        public EditorComponentRenderer(AttrRenderFragment attrs, PostRenderFragment postRender)
        {
            this.attrs = attrs;
            this.postRender = postRender;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<StandaloneCodeEditor>(index);
            // Sequence example from index 5: the component at 5, ConstructionOptions at 6,
            // OnDidChangeModelContent at 7, the reference capture at 8, and 9 is returned to the
            // caller.
            int next = postRender.Invoke(comp, builder, attrs.Invoke(comp, builder, index + 1));
            builder.CloseComponent();
            return next;
        }
    }

    /// <summary>
    /// Renders two fragments one after the other, passing the index returned by the first to the
    /// second.
    /// </summary>
    [Serializable]
    internal sealed class CombinedRenderer
    {
        public NodeRenderFragment render1;
        public NodeRenderFragment render2;

        public CombinedRenderer(NodeRenderFragment render1, NodeRenderFragment render2)
        {
            this.render1 = render1;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Adaptive map step: puts a fixed first fragment in front of each value of a second fragment.
    /// </summary>
    [Serializable]
    internal sealed class RenderFragmentMapper : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
        public NodeRenderFragment render1;

        internal RenderFragmentMapper(NodeRenderFragment render1)
        {
            this.render1 = render1;
        }

        public override NodeRenderFragment Invoke(NodeRenderFragment render2)
        {
            return new NodeRenderFragment(new CombinedRenderer(render1, render2).Invoke);
        }
    }

    /// <summary>
    /// Bind step: for each first fragment, maps the second adaptive fragment so that the first
    /// always renders before it.
    /// </summary>
    [Serializable]
    internal sealed class RenderBindMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
    {
        public IAdaptiveValue<NodeRenderFragment> ValueSource;

        internal RenderBindMapper(IAdaptiveValue<NodeRenderFragment> valueSource)
        {
            ValueSource = valueSource;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
        {
            // In EditorViewBuilder this puts the loader region before the editor, both being
            // constant values.
            return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new RenderFragmentMapper(render1), ValueSource);
        }
    }

    /// <summary>
    /// Builds the loader region plus the editor for one content state. A new instance is created
    /// for each content state, while a change to the saving flag calls Invoke again on the same
    /// instance, so saving keeps the key and does not recreate the editor.
    /// </summary>
    [Serializable]
    internal sealed class EditorViewBuilder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public NCFileUpdatorProps props;
        public string fileExt;
        public FSharpRef<FSharpOption<StandaloneCodeEditor>> editorRef;
        public FSharpRef<bool> isReadonly;
        public LoadingState<string> fileContent;
        /// <summary>
        /// Static, so the counter is shared by every instance in every editor on the page. A state
        /// other than Loaded takes the most recent key given by any instance.
        /// </summary>
        private static int lastKey;
        private readonly int key;

        internal EditorViewBuilder(
            NCFileUpdatorProps props,
            string fileExt,
            FSharpRef<FSharpOption<StandaloneCodeEditor>> editorRef,
            FSharpRef<bool> isReadonly,
            LoadingState<string> fileContent)
        {
            this.props = props;
            this.fileExt = fileExt;
            this.editorRef = editorRef;
            this.isReadonly = isReadonly;
            this.fileContent = fileContent;
            // Only a loaded text takes a new key; while loading or reloading the editor keeps its key.
            key = fileContent.IsLoaded ? System.Threading.Interlocked.Increment(ref lastKey) : lastKey;
        }

        /// <summary>
        /// Called with the current saving flag. For example, with the same Loaded text and isSaving
        /// changing from false to true, the same key is reused and only the loader region changes.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isSaving)
        {
            // While reloading, the old text is still given to the options, so a recreated editor
            // keeps showing it. In NotStartYet and Loading there is no text, so the text is empty.
            string contentStr = fileContent switch
            {
                LoadingState<string>.Reloading reloading => reloading.Item,
                LoadingState<string>.Loaded loaded => loaded.Item,
                _ => ""
            };

            IAdaptiveValue<NodeRenderFragment> regionView =
                AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ContentRegionRenderer(fileContent, isSaving).Invoke));

            var optionsFactory = new Func<StandaloneCodeEditor, StandaloneEditorConstructionOptions>(new EditorOptionsFactory(fileExt, isReadonly, contentStr).Invoke);
            var optionsAttr = new AttrRenderFragment(new EditorOptionsAttributeRenderer(optionsFactory).Invoke);
            var innerAttr = new AttrRenderFragment(new InnerRenderWrapper(optionsAttr).Invoke);
            var changedAttr = new AttrRenderFragment(new ContentChangedAttributeRenderer(props, innerAttr).Invoke);
            // The editor is keyed per loaded text, so every loaded text, even one equal to the
            // previous, gives a new key and Blazor recreates the editor; construction options such as the initial
            // value are applied only when the editor is created, so without the key a reload would
            // keep showing the old text.
            var keyedAttr = new AttrRenderFragment(new KeyedRenderer(changedAttr, key).Invoke);
            var referenceRender = new PostRenderFragment(new EditorReferenceRenderer(editorRef).Invoke);

            IAdaptiveValue<NodeRenderFragment> editorView =
                AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new EditorComponentRenderer(keyedAttr, referenceRender).Invoke));

            // Binds over the region so the result renders the loader first and the editor second.
            return AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new RenderBindMapper(editorView), regionView);
        }
    }

    /// <summary>
    /// First level of the view: each content state gets a new EditorViewBuilder, which then binds
    /// on the saving flag.
    /// </summary>
    [Serializable]
    internal sealed class EditorViewBinder : FSharpFunc<LoadingState<string>, IAdaptiveValue<NodeRenderFragment>>
    {
        public NCFileUpdatorProps props;
        public string fileExt;
        public ChangeableValue<bool> isSaving;
        public FSharpRef<FSharpOption<StandaloneCodeEditor>> editorRef;
        public FSharpRef<bool> isReadonly;

        internal EditorViewBinder(
            NCFileUpdatorProps props,
            string fileExt,
            ChangeableValue<bool> isSaving,
            FSharpRef<FSharpOption<StandaloneCodeEditor>> editorRef,
            FSharpRef<bool> isReadonly)
        {
            this.props = props;
            this.fileExt = fileExt;
            this.isSaving = isSaving;
            this.editorRef = editorRef;
            this.isReadonly = isReadonly;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<string> fileContent)
        {
            return AValModule.bind<bool, NodeRenderFragment>(
                new EditorViewBuilder(props, fileExt, editorRef, isReadonly, fileContent),
                isSaving);
        }
    }

    /// <summary>
    /// Appends the CSS declaration "height: 100%; " to a style builder.
    /// </summary>
    [Serializable]
    internal static class HeightStyleAppender
    {
        internal static StringBuilder Invoke(StringBuilder x)
        {
            return x.Append("height").Append(": ").Append("100%").Append("; ");
        }
    }

    /// <summary>
    /// Adds a fixed markup string as one frame and moves the sequence on by one.
    /// </summary>
    [Serializable]
    internal sealed class MarkupRenderer
    {
        public string x;

        public MarkupRenderer(string x)
        {
            this.x = x;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddMarkupContent(index, x);
            return index + 1;
        }
    }

    [Serializable]
    internal sealed partial class EditorState
    {
        /// <summary>
        /// The view's render target. It holds the same cells that EditorInitializer creates and
        /// that SaveFileFunc and the load closure write to.
        /// </summary>
        public NCFileUpdatorProps props;
        public string fileExt;
        public ChangeableValue<LoadingState<string>> fileContent;
        public ChangeableValue<bool> isSaving;
        public FSharpRef<FSharpOption<StandaloneCodeEditor>> editorRef;
        public FSharpRef<bool> isReadonly;

        public EditorState(
            NCFileUpdatorProps props,
            string fileExt,
            ChangeableValue<LoadingState<string>> fileContent,
            ChangeableValue<bool> isSaving,
            FSharpRef<FSharpOption<StandaloneCodeEditor>> editorRef,
            FSharpRef<bool> isReadonly)
        {
            this.props = props;
            this.fileExt = fileExt;
            this.fileContent = fileContent;
            this.isSaving = isSaving;
            this.editorRef = editorRef;
            this.isReadonly = isReadonly;
        }
    }

    /// <summary>
    /// Runs once per DI component instance with the resolved hook, HTTP client and CNC API. It sets
    /// up all state for one file and returns its render fragment.
    /// </summary>
    [Serializable]
    internal sealed class EditorInitializer : FSharpFunc<Tuple<IComponentHook, AppHttpClientExtensions.AppHttpClient, CNCApi>, Task<NodeRenderFragment>>
    {
        public NCFolderObjectFile ncfolderObjectFile;
        public bool checkBinary;
        public NCFileUpdatorProps props;

        internal EditorInitializer(NCFolderObjectFile ncfolderObjectFile, bool checkBinary, NCFileUpdatorProps props)
        {
            this.ncfolderObjectFile = ncfolderObjectFile;
            this.checkBinary = checkBinary;
            this.props = props;
        }

        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, AppHttpClientExtensions.AppHttpClient, CNCApi> x)
        {
            IComponentHook hook = x.Item1;
            AppHttpClientExtensions.AppHttpClient http = x.Item2;
            CNCApi cncApi = x.Item3;

            // The translator is read from the shared store at this moment and captured by the
            // loaders and the save handler.
            I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
            NCObjectFile file = ncfolderObjectFile.NcobjectsFilesNrNavigation;

            string fileExt;
            // Example: "O1000.nc" gives ".nc" and the editor extension "nc". A name without an
            // extension gives "", which fails the length check.
            string ext = Path.GetExtension(file.FileName);
            // The check asks for more than the dot alone, because Substring(1) removes the dot.
            if (ext.Length > 1)
            {
                fileExt = ext.Substring(1);
            }
            else
            {
                fileExt = "code-text-binary";
            }

            // Starts as NotStartYet, so the first render shows neither the loader nor any text
            // until the queued load begins.
            var fileContent = new ChangeableValue<LoadingState<string>>(LoadingState<string>.NotStartYet);
            var isSaving = new ChangeableValue<bool>(false);
            var editorRef = new FSharpRef<FSharpOption<StandaloneCodeEditor>>(FSharpOption<StandaloneCodeEditor>.None);
            // The file starts as read-only. LoadFromServer and SaveFileFunc get this same cell.
            var isReadonly = new FSharpRef<bool>(true);

            FSharpFunc<Unit, Task> loadFile = new LoadFileAsyncClosure(checkBinary, http, i18n, file, fileContent, isReadonly);

            // Overwrites the handler on the caller's props object, so a save requested through
            // props uses the cells created just above.
            props.save = new SaveFileFunc(ncfolderObjectFile, checkBinary, props, hook, http, cncApi, i18n, file, fileContent, isSaving, editorRef, isReadonly);

            // The load runs after the first render instead of during it.
            hook.AddFirstAfterRenderTask(loadFile);

            // Everything above runs synchronously, so the task is already complete.
            return Task.FromResult(new NodeRenderFragment(new EditorState(props, fileExt, fileContent, isSaving, editorRef, isReadonly).Invoke));
        }
    }

    /// <summary>
    /// Emits the DI component that resolves the services for EditorInitializer.
    /// </summary>
    [Serializable]
    internal sealed class DIComponentRenderer
    {
        public NCFolderObjectFile ncfolderObjectFile;
        public bool checkBinary;
        public NCFileUpdatorProps props;

        public DIComponentRenderer(NCFolderObjectFile ncfolderObjectFile, bool checkBinary, NCFileUpdatorProps props)
        {
            this.ncfolderObjectFile = ncfolderObjectFile;
            this.checkBinary = checkBinary;
            this.props = props;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, AppHttpClientExtensions.AppHttpClient, CNCApi>>>(index);
            // Keyed by the folder-file entry, so when the key changes Blazor creates a new
            // component, which runs EditorInitializer again with fresh cells.
            builder.SetKey(ncfolderObjectFile);
            builder.AddAttribute(index + 1, "RenderFn", new EditorInitializer(ncfolderObjectFile, checkBinary, props));
            builder.AddAttribute(index + 2, "IsStatic", true);
            builder.CloseComponent();
            // Example from index 0: the component at 0, RenderFn at 1, IsStatic at 2, and 3 is
            // returned.
            return index + 3;
        }
    }
}
