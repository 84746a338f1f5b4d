/*
 * Builds the adaptive render tree for a CNC folder's file table, where each change of an input
 * rebuilds only the parts that depend on it. I18nFilesRenderer binds the hook's filtered-file
 * loading state to LoadingFilesRenderer. LoadingFilesRenderer gets a selected-files cell from the
 * hook, pairs its current list with a setter that runs inside a transaction, and binds that pair
 * to SelectionRenderBinder. SelectionRenderBinder packs all captured values into a
 * FolderFilesRenderContext whose Invoke produces the table fragment. FileFormRenderer2 similarly
 * binds a file form's Comment field to FormStateBinder, and the small classes supply style
 * attributes, delegating fragments and value holders.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.CNC.CNCArchiveManager;
using LanriNor.Client.Components;
using LanriNor.Share.CNC;
using FileList = Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile>;
using FileListSetter = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile>, Microsoft.FSharp.Core.Unit>;
using FileSelection = System.Tuple<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile>, Microsoft.FSharp.Core.Unit>>;
using CommentField = System.Tuple<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.Unit>>;

namespace ArchiveComparison
{
    internal static partial class CncFileRenderers
    {
        internal sealed partial class FileFormRenderer2 : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Captures the folder, hook, API, editable-flag map, row and form, so that later
            /// Invoke calls can pass them on to FormStateBinder with no further arguments.
            /// </summary>
            internal FileFormRenderer2(NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, ChangeableHashMap<int, bool> rcNCFileEditables, NCObjectFile row, AdaptiveForm<NCFileUpdateDto, string> fileForm)
            {
                this.ncFolder = ncFolder;
                this.hook = hook;
                this.cncApi = cncApi;
                this.rcNCFileEditables = rcNCFileEditables;
                this.row = row;
                this.fileForm = fileForm;
            }

            /// <summary>
            /// Called with the form's has-changes flag. It builds a new binder that carries that
            /// flag, so the flag is fixed for each inner render until this function is called
            /// again.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
            {
                FSharpFunc<CommentField, IAdaptiveValue<NodeRenderFragment>> binder =
                    new FormStateBinder(ncFolder, hook, cncApi, rcNCFileEditables, row, fileForm, hasChanges);
                // UseField yields an adaptive pair: the Comment option, which is None when there
                // is no comment, and its setter. A render that depends on it is redone whenever
                // either part changes.
                IAdaptiveValue<CommentField> commentField = fileForm.UseField<FSharpOption<string>>(x => x.Comment);
                // bind calls the binder again each time the comment field changes, and discards
                // the inner adaptive value it produced earlier.
                return AValModule.bind<CommentField, NodeRenderFragment>(binder, commentField);
            }
        }

        /// <summary>
        /// Attribute fragment that sets a fixed minimum width on the element it is applied to.
        /// </summary>
        internal static class MinWidthStyle
        {
            /// <summary>
            /// Writes the attribute at the given sequence number and returns the next one.
            /// Fragments are chained this way, so each attribute keeps a distinct, stable sequence.
            /// </summary>
            internal static int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                // The builder comes from a shared pool. ToString is called before the builder is
                // returned, so the produced text is "min-width: 150px; ".
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", sb.Append("min-width").Append(": ").Append(150).Append("px; ").ToString());
                }
                finally
                {
                    // Returning the builder in finally puts it back into the pool even when
                    // AddAttribute throws.
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                return index + 1;
            }
        }

        /// <summary>
        /// Wraps a comment-cell fragment so it can be passed where a method taking component,
        /// builder and sequence is expected. The result is exactly that of the wrapped fragment.
        /// </summary>
        internal sealed class CommentCellRenderer
        {
            public NodeRenderFragment commentCell;

            public CommentCellRenderer(NodeRenderFragment commentCell)
            {
                this.commentCell = commentCell;
            }

            internal int Invoke(IComponent c, RenderTreeBuilder b, int i)
            {
                return commentCell.Invoke(c, b, i);
            }
        }

        /// <summary>
        /// Turns a node fragment into a single-argument action on a render tree builder, bound to
        /// one component.
        /// </summary>
        internal sealed class ComponentRenderThunk
        {
            public NodeRenderFragment fragment;
            public IComponent comp;

            public ComponentRenderThunk(NodeRenderFragment fragment, IComponent comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // The fragment always starts at sequence 0. The next sequence number it returns is
                // not needed by the caller.
                _ = fragment.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Holds one attribute fragment and one node fragment together as a plain pair.
        /// </summary>
        internal sealed class FragmentPair2
        {
            public AttrRenderFragment attr;
            public NodeRenderFragment node;

            public FragmentPair2(AttrRenderFragment attr, NodeRenderFragment node)
            {
                this.attr = attr;
                this.node = node;
            }
        }

        internal sealed partial class FolderObjectRowRenderer : FSharpFunc<NCFolderObjectFile, NodeRenderFragment>
        {
            /// <summary>
            /// Values shared by every row this renderer produces. Each row receives the same
            /// folder, hook, API and editable-flag map.
            /// </summary>
            public NCFolderDetail ncFolder;
            public IComponentHook hook;
            public CNCApi cncApi;
            public ChangeableHashMap<int, bool> rcNCFileEditables;

            internal FolderObjectRowRenderer(NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, ChangeableHashMap<int, bool> rcNCFileEditables)
            {
                this.ncFolder = ncFolder;
                this.hook = hook;
                this.cncApi = cncApi;
                this.rcNCFileEditables = rcNCFileEditables;
            }
        }

        internal sealed partial class FolderFilesRenderContext
        {
            /// <summary>
            /// Everything the file table needs after one selection change: the values captured up
            /// the chain, the current loading state, the current selection with its setter, and a
            /// new table builder.
            /// </summary>
            public NCFolderDetail ncFolder;
            public FSharpOption<bool> hideJobBtn;
            public IComponentHook hook;
            public CNCApi cncApi;
            public ISystemComponent coreComp;
            public IProcessComponent processComp;
            public ChangeableHashMap<int, bool> rcNCFileEditables;
            public Fun.Blazor.I18n.I18n i18n;
            public LoadingState<FileList> files;
            public FileListSetter setSelectedFiles;
            public FileList selectedFiles;
            public MudBlazor.DslCE.__naa5cd9883a1cb6d62c0e79dc<NCFolderObjectFile> tableBuilder;

            public FolderFilesRenderContext(NCFolderDetail ncFolder, FSharpOption<bool> hideJobBtn, IComponentHook hook, CNCApi cncApi, ISystemComponent coreComp, IProcessComponent processComp, ChangeableHashMap<int, bool> rcNCFileEditables, Fun.Blazor.I18n.I18n i18n, LoadingState<FileList> files, FileListSetter setSelectedFiles, FileList selectedFiles, MudBlazor.DslCE.__naa5cd9883a1cb6d62c0e79dc<NCFolderObjectFile> tableBuilder)
            {
                this.ncFolder = ncFolder;
                this.hideJobBtn = hideJobBtn;
                this.hook = hook;
                this.cncApi = cncApi;
                this.coreComp = coreComp;
                this.processComp = processComp;
                this.rcNCFileEditables = rcNCFileEditables;
                this.i18n = i18n;
                this.files = files;
                this.setSelectedFiles = setSelectedFiles;
                this.selectedFiles = selectedFiles;
                this.tableBuilder = tableBuilder;
            }
        }

        /// <summary>
        /// Innermost binder of the chain. It runs again each time the selected list changes, and
        /// its captured fields stay as they were when the loading state was handled.
        /// </summary>
        internal sealed class SelectionRenderBinder : FSharpFunc<FileSelection, IAdaptiveValue<NodeRenderFragment>>
        {
            public NCFolderDetail ncFolder;
            public FSharpOption<bool> hideJobBtn;
            public IComponentHook hook;
            public CNCApi cncApi;
            public ISystemComponent coreComp;
            public IProcessComponent processComp;
            public ChangeableHashMap<int, bool> rcNCFileEditables;
            public Fun.Blazor.I18n.I18n i18n;
            public LoadingState<FileList> files;

            internal SelectionRenderBinder(NCFolderDetail ncFolder, FSharpOption<bool> hideJobBtn, IComponentHook hook, CNCApi cncApi, ISystemComponent coreComp, IProcessComponent processComp, ChangeableHashMap<int, bool> rcNCFileEditables, Fun.Blazor.I18n.I18n i18n, LoadingState<FileList> files)
            {
                this.ncFolder = ncFolder;
                this.hideJobBtn = hideJobBtn;
                this.hook = hook;
                this.cncApi = cncApi;
                this.coreComp = coreComp;
                this.processComp = processComp;
                this.rcNCFileEditables = rcNCFileEditables;
                this.i18n = i18n;
                this.files = files;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FileSelection selection)
            {
                FileListSetter setSelectedFiles = selection.Item2;
                FileList selectedFiles = selection.Item1;
                // Each selection change gets a new table builder, so no builder state is carried
                // over from the previous render.
                var tableBuilder = new MudBlazor.DslCE.__naa5cd9883a1cb6d62c0e79dc<NCFolderObjectFile>();
                var context = new FolderFilesRenderContext(ncFolder, hideJobBtn, hook, cncApi, coreComp, processComp, rcNCFileEditables, i18n, files, setSelectedFiles, selectedFiles, tableBuilder);
                // The fragment itself is constant. It changes only because bind calls this method
                // again with a new selection.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(context.Invoke));
            }
        }

        internal sealed partial class AssignValueAction : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The cell and value are fixed when the action is built, so the action assigns one
            /// specific list.
            /// </summary>
            public ChangeableValue<FileList> cell;
            public FileList value;

            public override Unit Invoke(Unit unitVar)
            {
                // Assigning the value marks anything that reads this cell as out of date.
                cell.Value = value;
                // Unit is represented as null here, so null is the normal result and not a missing
                // value.
                return null;
            }
        }

        internal sealed partial class TransactedSetter2 : FSharpFunc<FileList, Unit>
        {
            public ChangeableValue<FileList> cell;

            public override Unit Invoke(FileList x)
            {
                // transact runs the assignment inside an adaptive transaction, and the mapped
                // selection and the renders bound to it are then re-evaluated. Callers such as
                // table selection events can therefore call this setter directly.
                return TransactionModule.transact<Unit>(new AssignValueAction(cell, x));
            }
        }

        /// <summary>
        /// Pairs every new selected list with the same setter, so later code gets the value and the
        /// way to change it as one tuple.
        /// </summary>
        internal sealed class SetterPairMapper : FSharpFunc<FileList, FileSelection>
        {
            public FileListSetter setValue;

            internal SetterPairMapper(FileListSetter setValue)
            {
                this.setValue = setValue;
            }

            public override FileSelection Invoke(FileList x)
            {
                // For example, a selection of two files gives a pair of that two-item list and the
                // unchanged setter.
                return new FileSelection(x, setValue);
            }
        }

        /// <summary>
        /// Middle binder. It runs each time the filtered files' loading state changes and gives the
        /// rest of the chain a selection cell and its setter.
        /// </summary>
        internal sealed class LoadingFilesRenderer : FSharpFunc<LoadingState<FileList>, IAdaptiveValue<NodeRenderFragment>>
        {
            public NCFolderDetail ncFolder;
            public FSharpOption<bool> hideJobBtn;
            public IComponentHook hook;
            public CNCApi cncApi;
            public ISystemComponent coreComp;
            public IProcessComponent processComp;
            public ChangeableHashMap<int, bool> rcNCFileEditables;
            public Fun.Blazor.I18n.I18n i18n;

            internal LoadingFilesRenderer(NCFolderDetail ncFolder, FSharpOption<bool> hideJobBtn, IComponentHook hook, CNCApi cncApi, ISystemComponent coreComp, IProcessComponent processComp, ChangeableHashMap<int, bool> rcNCFileEditables, Fun.Blazor.I18n.I18n i18n)
            {
                this.ncFolder = ncFolder;
                this.hideJobBtn = hideJobBtn;
                this.hook = hook;
                this.cncApi = cncApi;
                this.coreComp = coreComp;
                this.processComp = processComp;
                this.rcNCFileEditables = rcNCFileEditables;
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FileList> files)
            {
                FSharpFunc<FileSelection, IAdaptiveValue<NodeRenderFragment>> render =
                    new SelectionRenderBinder(ncFolder, hideJobBtn, hook, cncApi, coreComp, processComp, rcNCFileEditables, i18n, files);
                // Because bind calls Invoke again on each loading-state change, this hook call is
                // also made again each time.
                ChangeableValue<FileList> selectedFiles = LanriNor.Client.CNC.CNCArchiveManager.Hooks.CreateSelectedFiles(hook);
                // The setter has to run in a transaction, because the selection is read adaptively
                // further down the chain.
                FileListSetter setSelectedFiles = new TransactedSetter2(selectedFiles);
                FSharpFunc<FileList, FileSelection> pairWithSetter = new SetterPairMapper(setSelectedFiles);
                // map recomputes the pair only when the selected list changes. The setter stays
                // the same object.
                IAdaptiveValue<FileSelection> selection = AValModule.map<FileList, FileSelection>(pairWithSetter, selectedFiles);
                // The loading state is captured by the binder, so a new selection re-renders with
                // the loading state current when this binder was built.
                return AValModule.bind<FileSelection, NodeRenderFragment>(render, selection);
            }
        }

        /// <summary>
        /// Outermost binder. It receives the I18n value and starts the binding on the hook's
        /// filtered files.
        /// </summary>
        internal sealed class I18nFilesRenderer : FSharpFunc<Fun.Blazor.I18n.I18n, IAdaptiveValue<NodeRenderFragment>>
        {
            public NCFolderDetail ncFolder;
            public FSharpOption<bool> hideJobBtn;
            public IComponentHook hook;
            public CNCApi cncApi;
            public ISystemComponent coreComp;
            public IProcessComponent processComp;
            public ChangeableHashMap<int, bool> rcNCFileEditables;

            internal I18nFilesRenderer(NCFolderDetail ncFolder, FSharpOption<bool> hideJobBtn, IComponentHook hook, CNCApi cncApi, ISystemComponent coreComp, IProcessComponent processComp, ChangeableHashMap<int, bool> rcNCFileEditables)
            {
                this.ncFolder = ncFolder;
                this.hideJobBtn = hideJobBtn;
                this.hook = hook;
                this.cncApi = cncApi;
                this.coreComp = coreComp;
                this.processComp = processComp;
                this.rcNCFileEditables = rcNCFileEditables;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Fun.Blazor.I18n.I18n i18n)
            {
                FSharpFunc<LoadingState<FileList>, IAdaptiveValue<NodeRenderFragment>> render =
                    new LoadingFilesRenderer(ncFolder, hideJobBtn, hook, cncApi, coreComp, processComp, rcNCFileEditables, i18n);
                // When the I18n value changes, the whole chain below is rebuilt, including the
                // filtered-file lookup and the selection cell.
                return AValModule.bind<LoadingState<FileList>, NodeRenderFragment>(render, LanriNor.Client.CNC.CNCArchiveManager.Hooks.CreateFilteredFiles(hook));
            }
        }
    }
}
