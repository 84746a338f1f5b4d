/*
 * Loads an NC file's content, shows it in a Monaco editor and saves edits back. LoadFromServer
 * fetches the content and sets the isReadonly reference, which CreateEditorOptions and
 * SaveFileFunc read later, so a file judged binary opens read-only and is never saved.
 * SaveFileFunc reads the editor's text, sends it through CNCApi and, on success, calls
 * RefreshFileState.
 */
using System.Text;
using System.Threading.Tasks;
using BlazorMonaco.Editor;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using I18n = Fun.Blazor.I18n.I18n;

namespace LanriNor.Client.CNC.CNCArchiveManager;

// The halves NCFileUpdator lost (written from the closures beside them): the flag setters'
// constructors, the file's text read from the server (read-only when it is not text), the
// Monaco editor's options, the save (the server's PUT NCFiles/html/{nr}, a new revision) and the
// editor view bound to the text.
public static partial class NCFileUpdator
{
    internal sealed partial class SetFlagAction
    {
        internal SetFlagAction(ChangeableValue<bool> flag) => this.flag = flag;
    }

    internal sealed partial class ClearFlagAction
    {
        internal ClearFlagAction(ChangeableValue<bool> flag) => this.flag = flag;
    }

    internal static async Task LoadFromServer(bool checkBinary, AppHttpClientExtensions.AppHttpClient http, I18n i18n, NCObjectFile file, ChangeableValue<LoadingState<string>> fileContent, FSharpRef<bool> isReadonly, Unit unitVar)
    {
        TransactionModule.transact(new ReloadContentAction(fileContent));
        var result = await http.Get<string>($"/api/v1/NCFiles/{file.Nr}/Content", null, null);
        if (result.IsError)
        {
            // An error leaves the content as NotStartYet and isReadonly as it was.
            SetFileContent(fileContent, LoadingState<string>.NotStartYet);
            return;
        }
        // A null body counts as empty text.
        string text = result.ResultValue ?? "";
        // With checkBinary false, every body counts as text; otherwise it is text only when
        // Utils.DecodeText returns Some for its UTF-8 bytes.
        bool isText = !checkBinary || global::Utils.DecodeText(Encoding.UTF8.GetBytes(text), FSharpOption<bool>.Some(true)).IsSome;
        // Set before the content is written, so options built from the new content read the
        // matching flag.
        isReadonly.contents = !isText;
        // Non-text files get GetPreviewContent's output in place of their raw text.
        new LoadedTextHandler(fileContent).Invoke(isText ? text : GetPreviewContent(i18n, Encoding.UTF8.GetBytes(text)));
    }

    /// <summary>
    /// Language is the file extension as given, and ReadOnly is read from the shared reference at
    /// the moment the options are built.
    /// </summary>
    internal static StandaloneEditorConstructionOptions CreateEditorOptions(string fileExt, string contentStr, FSharpRef<bool> isReadonly, StandaloneCodeEditor editor) =>
        new StandaloneEditorConstructionOptions
        {
            Language = fileExt,
            Value = contentStr,
            ReadOnly = isReadonly.contents,
            AutomaticLayout = true,
        };

    internal sealed partial class SaveFileFunc
    {
        public override Task<Unit> Invoke(Unit unitVar) => save();

        async Task<Unit> save()
        {
            // No save happens for read-only content or before the editor reference is set.
            if (isReadonly.contents || editorRef.contents == null)
                return null;
            TransactionModule.transact(new MarkSavingAction(isSaving));
            string text = await editorRef.contents.Value.GetValue(null, null);
            var result = await cncApi.UpdateNCFileHtml(file.Nr, text, null);
            // isSaving is cleared whatever the result; only an Ok result refreshes the file state.
            TransactionModule.transact(new ClearSavingAction(isSaving));
            if (result.IsOk)
                RefreshFileState(ncfolderObjectFile, checkBinary, props, hook, http, i18n, file, fileContent, isReadonly, null);
            return null;
        }
    }

    internal sealed partial class EditorState
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
            DslAdaptive.adapt.Run(AValModule.bind(new EditorViewBinder(props, fileExt, isSaving, editorRef, isReadonly), fileContent)).Invoke(comp, builder, index);
    }
}
