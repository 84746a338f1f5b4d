/*
 * Maps file names to viewer and editor choices and moves a selection through a list of files for a
 * file explorer view. The Match functions lowercase the part of a name from its last dot and
 * return Some(()) or null, like F# active patterns, so callers only test for null. SelectNextFile
 * and SelectPreviousFile read the current file list, find the selected entry and write a neighbour
 * back inside a transaction, wrapping at either end. RenderFileDetail uses the Match results and
 * the file's navigation links to choose a rich document view, a tool list, a folder detail or the
 * NC file updater.
 */
using System;
using System.Web;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;

namespace LanriNor.Client.CNC.CNCArchiveManager
{
    [global::Microsoft.FSharp.Core.AutoOpen]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static partial class NCFileExplorer
    {
        /// <summary>
        /// Returns the text from the last dot to the end, lowercased, so "Part.NC" gives ".nc" and
        /// "a.tar.gz" gives ".gz". Returns null for null or empty names, names without a dot, and
        /// names ending in a dot such as "archive.". A name like ".pdf" still yields ".pdf" because
        /// index 0 is accepted.
        /// </summary>
        private static string TryGetExtension(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return null;
            int index = fileName.LastIndexOf('.');
            if (index >= 0 && index < fileName.Length - 1)
                return fileName.Substring(index).ToLower();
            return null;
        }

        public static FSharpOption<Unit> MatchPdfFile(string fileName)
        {
            // A null extension never matches, so extensionless names fall through to null (F#
            // None).
            string ext = TryGetExtension(fileName);
            if (ext != null && string.Equals(ext, ".pdf"))
                return FSharpOption<Unit>.Some(null);
            return null;
        }

        public static FSharpOption<Unit> MatchHtmlFile(string fileName)
        {
            // Both ".htm" and ".html" count; the comparison is exact because TryGetExtension has
            // already lowercased the text.
            string ext = TryGetExtension(fileName);
            if (ext != null && (string.Equals(ext, ".htm") || string.Equals(ext, ".html")))
                return FSharpOption<Unit>.Some(null);
            return null;
        }

        public static FSharpOption<Unit> MatchStlFile(string fileName)
        {
            string ext = TryGetExtension(fileName);
            if (ext != null && string.Equals(ext, ".stl"))
                return FSharpOption<Unit>.Some(null);
            return null;
        }

        public static FSharpOption<Unit> MatchDxfFile(string fileName)
        {
            string ext = TryGetExtension(fileName);
            if (ext != null && string.Equals(ext, ".dxf"))
                return FSharpOption<Unit>.Some(null);
            return null;
        }

        /// <summary>
        /// PDF and STL files come first, then the shared isNcFile and isIniFile checks, where any
        /// non-null result counts as a match. After that comes a fixed list of extensions.
        /// RenderFileDetail uses a null result to open the updater read-only.
        /// </summary>
        public static FSharpOption<Unit> MatchNcEditableFile(string fileName)
        {
            if (MatchPdfFile(fileName) != null
                || MatchStlFile(fileName) != null
                || global::LanriNor.Share.CNC.Utils.isNcFile(fileName) != null
                || global::LanriNor.Share.CNC.Utils.isIniFile(fileName) != null)
                return FSharpOption<Unit>.Some(null);
            // Checked only when none of the earlier tests matched.
            string ext = TryGetExtension(fileName);
            if (ext != null && (string.Equals(ext, ".inp") || string.Equals(ext, ".xml") || string.Equals(ext, ".nc") ||
                                string.Equals(ext, ".mpf") || string.Equals(ext, ".spf") || string.Equals(ext, ".h") ||
                                string.Equals(ext, ".ncp")))
                return FSharpOption<Unit>.Some(null);
            return null;
        }

        /// <summary>
        /// Flags office documents, archives, executables and some other extensions. Like the other
        /// matchers it returns Some(()) on a match and null otherwise.
        /// </summary>
        public static FSharpOption<Unit> MatchBinaryFile(string fileName)
        {
            string ext = TryGetExtension(fileName);
            if (ext != null && (string.Equals(ext, ".exe") || string.Equals(ext, ".dll") || string.Equals(ext, ".so") ||
                                string.Equals(ext, ".ppt") || string.Equals(ext, ".pptx") ||
                                string.Equals(ext, ".doc") || string.Equals(ext, ".docx") ||
                                string.Equals(ext, ".xls") || string.Equals(ext, ".xlsx") ||
                                string.Equals(ext, ".zip") || string.Equals(ext, ".rar") || string.Equals(ext, ".tar") || string.Equals(ext, ".7z") ||
                                string.Equals(ext, ".obj") || string.Equals(ext, ".ccd")))
                return FSharpOption<Unit>.Some(null);
            return null;
        }

        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new global::System.Int32[]
        {
            2,
            1
        })]
        internal static string withSize(int w, int h, string src)
        {
            // Picks the separator for the query string: "?" when src has none yet, otherwise "&".
            // For src "img" with w 4 and h 3, the adjusted src "img?" is passed with w and h into
            // the "%s&width=%d&height=%d" pattern.
            string format = src.Contains("?") ? src + "&" : src + "?";
            FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, string>>> printer = PrintfModule.PrintFormatToStringThen(new PrintfFormat<FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, string>>>, Unit, string, string, Tuple<string, int, int>>("%s&width=%d&height=%d"));
            return FSharpFunc<string, int>.InvokeFast<int, string>(new NCFileExplorer.StringToIndexedCurried(printer), format, w, h);
        }
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        internal static FSharpFunc<int, string> makeFileSrc
        {
            get
            {
                return global::ArchiveComparison.m.Client.CNC.CNCArchiveManager.NCFileExplorer.ContentUrlBuilder;
            }
        }
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        internal static FSharpFunc<int, string> PreviewSource
        {
            get
            {
                return global::ArchiveComparison.m.Client.CNC.CNCArchiveManager.NCFileExplorer.ContentUrlFormat;
            }
        }
        internal static void SelectNextFile(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile, IAdaptiveValue<FSharpList<NCFolderObjectFile>> files, Unit unitVar0)
        {
            // Reads the list's current value with AdaptiveToken.Top, so the call does not register
            // a dependency on files.
            FSharpList<NCFolderObjectFile> fsharpList = files.GetValue(AdaptiveToken.Top);
            int num;
            // TryFindIndex returns the first index that the predicate built from selectedFile
            // accepts; -1 stands for no match.
            if (ListModule.TryFindIndex<NCFolderObjectFile>(new NCFileExplorer.FileEqualsSelectedFilter(selectedFile), fsharpList) != null)
                num = ListModule.TryFindIndex<NCFolderObjectFile>(new NCFileExplorer.FileEqualsSelectedFilter(selectedFile), fsharpList).Value;
            else
                num = -1;
            int index = num;
            FSharpOption<NCFolderObjectFile> previous;
            // Moves forward only when a match exists and is not the last entry. With 5 files and
            // index 2 it picks index 3. With index 4 or no match it wraps to index 0.
            if (index >= 0 && index != fsharpList.Length - 1)
            {
                previous = ListModule.TryItem<NCFolderObjectFile>(index + 1, fsharpList);
                TransactionModule.transact<Unit>(new NCFileExplorer.SelectedFileResetter(selectedFile, previous == null ? FSharpValueOption<NCFolderObjectFile>.ValueNone : FSharpValueOption<NCFolderObjectFile>.NewValueSome(previous.Value)));
            }
            else
            {
                // On an empty list TryItem(0) gives None, which becomes ValueNone and is passed to
                // the transaction.
                previous = ListModule.TryItem<NCFolderObjectFile>(0, fsharpList);
                TransactionModule.transact<Unit>(new NCFileExplorer.SelectedFileSetter(selectedFile, previous == null ? FSharpValueOption<NCFolderObjectFile>.ValueNone : FSharpValueOption<NCFolderObjectFile>.NewValueSome(previous.Value)));
            }
        }
        /// <summary>
        /// Mirrors SelectNextFile in the other direction: index 0 wraps to the last entry, a later
        /// match steps back one, and no match falls back to the first entry.
        /// </summary>
        internal static void SelectPreviousFile(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile, IAdaptiveValue<FSharpList<NCFolderObjectFile>> files, Unit unitVar0)
        {
            FSharpList<NCFolderObjectFile> fsharpList = files.GetValue(AdaptiveToken.Top);
            int num;
            if (ListModule.TryFindIndex<NCFolderObjectFile>(new NCFileExplorer.FileMatchesSelectedValue(selectedFile), fsharpList) != null)
                num = ListModule.TryFindIndex<NCFolderObjectFile>(new NCFileExplorer.FileMatchesSelectedValue(selectedFile), fsharpList).Value;
            else
                num = -1;
            int index = num;
            FSharpOption<NCFolderObjectFile> previous;
            // For 5 files, index 0 picks index 4 (Length - 1). An empty list never reaches here
            // because its index is -1.
            if (index == 0)
            {
                previous = ListModule.TryItem<NCFolderObjectFile>(fsharpList.Length - 1, fsharpList);
                TransactionModule.transact<Unit>(new NCFileExplorer.SelectedFileAssigner(selectedFile, previous == null ? FSharpValueOption<NCFolderObjectFile>.ValueNone : FSharpValueOption<NCFolderObjectFile>.NewValueSome(previous.Value)));
            }
            else
            {
                // A positive index steps back one, for example 3 becomes 2. The early return keeps
                // the fallback below from also running.
                if (index >= 0)
                {
                    previous = ListModule.TryItem<NCFolderObjectFile>(index - 1, fsharpList);
                    TransactionModule.transact<Unit>(new NCFileExplorer.SelectedFileWriter(selectedFile, previous == null ? FSharpValueOption<NCFolderObjectFile>.ValueNone : FSharpValueOption<NCFolderObjectFile>.NewValueSome(previous.Value)));
                    return;
                }
                // No match, or an empty list: TryItem(0) gives the first file, or ValueNone when
                // the list is empty.
                previous = ListModule.TryItem<NCFolderObjectFile>(0, fsharpList);
                TransactionModule.transact<Unit>(new NCFileExplorer.SelectedFileUpdater(selectedFile, previous == null ? FSharpValueOption<NCFolderObjectFile>.ValueNone : FSharpValueOption<NCFolderObjectFile>.NewValueSome(previous.Value)));
            }
        }
        /// <summary>
        /// Wraps the write in a transaction, as the two navigation methods do, passing fn as it is,
        /// ValueNone included.
        /// </summary>
        internal static void SetSelectedFile(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile, FSharpValueOption<NCFolderObjectFile> fn)
        {
            TransactionModule.transact<Unit>(new NCFileExplorer.SelectionSetter(selectedFile, fn));
        }
        /// <summary>
        /// Chooses a view in a fixed order: an HTML name (matchValue, not file.FileName) first,
        /// then a linked tool list, then a linked folder, and otherwise the NC file updater. An
        /// HTML file with a tool list link therefore still opens as a rich document.
        /// </summary>
        internal static NodeRenderFragment RenderFileDetail(ISystemComponent sysComp, ICNCComponent cncComp, IToolComponent toolComp, global::Fun.Blazor.I18n.I18n i18n, IDialogService dialog, string dialogActionsSectionName, NCFileUpdator.NCFileUpdatorProps ncFileUpdatorProps, NCFolderObjectFile data, NCObjectFile file, string matchValue, Unit unitVar)
        {
            if (MatchHtmlFile(matchValue) != null)
            {
                // Both URLs are built from file.Nr, and the file name is URL-encoded for the query
                // string. "PUT" and a handler that uses i18n and dialog are passed along with
                // them.
                NodeRenderFragment richDoc = sysComp.RichDoc(
                    FSharpOption<string>.Some($"/api/v1/NCFiles/{file.Nr}/Content"),
                    FSharpOption<string>.Some($"/api/v1/NCFiles/html/{file.Nr}?name={HttpUtility.UrlEncode(file.FileName)}"),
                    null,
                    FSharpOption<FSharpFunc<string, Unit>>.Some(new NCFileExplorer.ErrorDialogHandler(i18n, dialog)),
                    FSharpOption<string>.Some("PUT"),
                    null);
                return new NodeRenderFragment(new NCFileExplorer.DIComponentRenderer(richDoc).Invoke);
            }
            // Tested before the folder link, so a file with both links shows the tool list detail.
            // dialogActionsSectionName is passed through, and the third option is false.
            if (file.ToolListNrNavigation != null)
            {
                NodeRenderFragment toolDetail = toolComp.ToolListDetail(FSharpOption<int>.Some(file.ToolListNrNavigation.Value.Nr), FSharpOption<string>.Some(dialogActionsSectionName), FSharpOption<bool>.Some(false), null, null);
                return new NodeRenderFragment(new NCFileExplorer.DIComponentWrapper(toolDetail).Invoke);
            }
            if (file.NcfolderAsObjectNavigation != null)
            {
                NodeRenderFragment folderDetail = cncComp.NCFolderDetail(null, FSharpOption<int>.Some(file.NcfolderAsObjectNavigation.Value.Nr), null);
                return new NodeRenderFragment(new NCFileExplorer.DIComponentWrapper(folderDetail).Invoke);
            }
            // Any name not accepted by MatchNcEditableFile, binary and unknown extensions
            // included, opens read-only.
            bool readOnly = MatchNcEditableFile(matchValue) == null;
            return NCFileUpdator.ncFileUpdator(data, readOnly, ncFileUpdatorProps);
        }
    }
}
