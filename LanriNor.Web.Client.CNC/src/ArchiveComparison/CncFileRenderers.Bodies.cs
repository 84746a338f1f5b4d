/*
 * Builds a folder's file table as Fun.Blazor render fragments, each a function that writes into a
 * RenderTreeBuilder from a sequence number and returns the next free one. FolderFilesRenderContext
 * opens the MudTable, layers its attributes through a chain of writer objects and hands each row
 * to NodeRowRenderer, which assembles the six cells. FolderObjectRowRenderer gives each row one
 * AdaptiveForm, so the name and comment cells share its edits and its change flag. Row clicks
 * toggle the selected list through SelectedFilesState, while a save or delete calls CNCApi and,
 * only on an Ok result, calls Hooks.aty with the folder's number.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.CNC;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using NCFolderDetail = LanriNor.Client.CNC.CNCArchiveManager.NCFolderDetail;
using NCObjectFile = LanriNor.Client.CNC.CNCArchiveManager.NCObjectFile;
using NCFolderObjectFile = LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile;
using FileList = Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.CNC.CNCArchiveManager.NCFolderObjectFile>;

namespace ArchiveComparison;

// The halves CncFileRenderers lost (written from the closures beside them): the value setters'
// constructors; the folder's files table (rows selected by click, the selected ones marked),
// its cells (revision, RC state editor, name and comment edited in place, last change, preview
// (the file explorer), download and delete) and the saves they start (the server's PUT NCFiles/{nr}, DELETE NCFiles/{nr}).
internal static partial class CncFileRenderers
{
    internal sealed partial class ChangeValueAction
    {
        internal ChangeValueAction(ChangeableValue<bool> @this, bool value) { this.@this = @this; Value = value; }
    }

    internal sealed partial class TransactSetter
    {
        internal TransactSetter(ChangeableValue<bool> @this) => this.@this = @this;
    }

    internal sealed partial class AssignValueAction
    {
        internal AssignValueAction(ChangeableValue<FileList> cell, FileList value) { this.cell = cell; this.value = value; }
    }

    internal sealed partial class TransactedSetter2
    {
        internal TransactedSetter2(ChangeableValue<FileList> cell) => this.cell = cell;
    }

    /// <summary>
    /// Opens T at index, lets attrs write from index + 1, then sets ChildContent at the number
    /// attrs returned and returns one past it; with noAttrs at index 5, the component takes 5,
    /// ChildContent takes 6, and the next fragment starts at 7.
    /// </summary>
    static NodeRenderFragment component<T>(AttrRenderFragment attrs, NodeRenderFragment child) where T : IComponent =>
        new NodeRenderFragment((comp, builder, index) =>
        {
            builder.OpenComponent<T>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentRenderThunk(child, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        });

    /// <summary>
    /// Writes nothing and hands the sequence number back unchanged, for components with no
    /// attributes.
    /// </summary>
    static readonly AttrRenderFragment noAttrs = new AttrRenderFragment((comp, builder, index) => index);

    static NodeRenderFragment cell(NodeRenderFragment child) => component<MudTd>(noAttrs, child);

    /// <summary>
    /// Threads the sequence number through the items in order, so each starts where the previous
    /// one stopped; an empty sequence returns index as given. The items are enumerated again on
    /// every render.
    /// </summary>
    static NodeRenderFragment concat(IEnumerable<NodeRenderFragment> items) => new NodeRenderFragment((comp, builder, index) =>
    {
        foreach (var item in items)
            index = item.Invoke(comp, builder, index);
        return index;
    });

    static NodeRenderFragment text(string value) => new NodeRenderFragment(new TextFragment(value).Invoke);

    /// <summary>The selected rows carry the class "selected".</summary>
    internal static string apw(FileList selectedFiles, NCFolderObjectFile row, int index) =>
        ListModule.Contains(row, selectedFiles) ? "selected" : "";

    /// <summary>Asks before a delete; yes runs onConfirm.</summary>
    internal static void DeleteDlg(IComponentHook hook, string messageKey, FSharpFunc<Unit, Task<Unit>> onConfirm)
    {
        var i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        // The message box's task is discarded, so DeleteDlg returns without waiting for the user's
        // choice.
        _ = Dialogs.ShowMessageBox(hook.ServiceProvider.GetRequiredService<IDialogService>(), i18n.tran("Common.Delete"), i18n.tran(messageKey),
            i18n.tran("Common.BtnDelete"), i18n.tran("Common.BtnCancel"), onConfirm, null, FSharpOption<Severity>.Some(Severity.Warning));
    }

    /// <summary>Saves the row's name or comment, then the folder's files reload.</summary>
    static async Task saveFile(NCFolderDetail ncFolder, IComponentHook hook, CNCApi cncApi, NCObjectFile row, AdaptiveForm<NCFileUpdateDto, string> fileForm, FSharpFunc<bool, Unit> setIsLoading)
    {
        // The loading flag goes up before the request and down after it, whatever the result; only
        // an Ok result goes on to Hooks.aty.
        setIsLoading.Invoke(true);
        // The whole DTO from the form is sent, so the name and comment are saved together even if
        // only one was edited.
        var result = await cncApi.UpdateNCFile(row.Nr, fileForm.GetValue());
        setIsLoading.Invoke(false);
        if (result.IsOk)
            await LanriNor.Client.CNC.CNCArchiveManager.Hooks.aty(hook, ncFolder.NrValue);
    }

    internal sealed partial class ConfirmDeleteAction
    {
        /// <summary>
        /// Runs when the delete dialog's confirm fires; the returned null is F#'s unit value.
        /// </summary>
        public override Task<Unit> Invoke(Unit unitVar) => delete();

        async Task<Unit> delete()
        {
            var result = await cncApi.DeleteNCFile(row.Nr);
            // An error result skips Hooks.aty, so the table stays as it was.
            if (result.IsOk)
                await LanriNor.Client.CNC.CNCArchiveManager.Hooks.aty(hook, ncFolder.NrValue);
            return null;
        }
    }

    internal sealed partial class SelectedFilesState
    {
        /// <summary>
        /// Toggles the clicked row: a selected row is filtered out, and any other row is put at the
        /// head. E.g. with [B; A], clicking A gives [B] and clicking C gives [C; B; A].
        /// </summary>
        internal void Invoke(TableRowClickEventArgs<NCFolderObjectFile> args)
        {
            NCFolderObjectFile row = args.Item;
            setSelectedFiles.Invoke(ListModule.Contains(row, selectedFiles)
                ? ListModule.Filter(new NotEqualToFileFilter(row), selectedFiles)
                : FSharpList<NCFolderObjectFile>.Cons(row, selectedFiles));
        }
    }

    internal sealed partial class AdornmentClickHandler
    {
        /// <summary>
        /// Runs the same save as the adornment click in NcFileFormBinder.
        /// </summary>
        internal Task Invoke(MouseEventArgs args) => saveFile(ncFolder, hook, cncApi, row, fileForm, setIsLoading);
    }

    internal sealed partial class NodesFragment
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => concat(nodes).Invoke(comp, builder, index);
    }

    /// <summary>The name cell: the name in a dense input, saved by its adornment once changed.</summary>
    internal sealed partial class NcFileFormBinder
    {
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isDisabled)
        {
            var nodes = new List<NodeRenderFragment>
            {
                new NodeRenderFragment((comp, builder, index) =>
                {
                    builder.OpenComponent<MudInput<string>>(index);
                    // The input shows the empty string when the text option is None.
                    var value = new AttrRenderFragment(new FontSizedValueFragment(Operators.DefaultArg(FilterText, "")).Invoke);
                    var changed = new AttrRenderFragment(new OnChangeFragment(setF, value).Invoke);
                    // Each writer wraps the one built before it, so invoking disabled writes the
                    // whole chain; the adornment is placed at the end only while hasChanges is
                    // true, so the save icon appears only after an edit.
                    var adornment = new AttrRenderFragment(new AdornmentFragment(new AttrRenderFragment(new AdornmentColorFragment(new AttrRenderFragment(new AdornmentIconFragment(
                        new AttrRenderFragment(new MarginFragment(new AttrRenderFragment(new ImmediateFragment(changed).Invoke)).Invoke)).Invoke)).Invoke), hasChanges ? Adornment.End : Adornment.None).Invoke);
                    // The input is disabled while a save runs or when isDisabled is passed in.
                    var disabled = new AttrRenderFragment(new DisabledFragment(new AttrRenderFragment(new IconSizeFragment(adornment).Invoke), isLoading || isDisabled).Invoke);
                    int next = disabled.Invoke(comp, builder, index + 1);
                    // The click handler takes the number the chain returned, so it cannot collide
                    // with the attributes before it; passing comp as receiver makes Blazor
                    // re-render that component after the save.
                    builder.AddAttribute(next, "OnAdornmentClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(_ => saveFile(ncFolder, hook, cncApi, row, fileForm, setIsLoading))));
                    builder.CloseComponent();
                    return next + 1;
                }),
            };
            // While a save runs, a linear loader follows the input.
            if (isLoading)
                nodes.Add(Loader.linearLoader);
            // The result is constant; a new node comes only when the binding that calls Invoke
            // runs it again.
            return AValModule.constant(new NodeRenderFragment(new NodesFragment(nodes).Invoke));
        }
    }

    /// <summary>The revision, e.g. V002.</summary>
    internal sealed partial class RowContext
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The region gives the label and the number their own sequence space, so the fixed 1
            // cannot clash with outside numbers; the region uses one outer number.
            builder.OpenRegion(index);
            VersionLabelRenderer.Invoke(builder);
            // Padded to three digits: 2 gives 002, while 1234 stays 1234.
            builder.AddContent(1, row.Revision.ToString("000"));
            builder.CloseRegion();
            return index + 1;
        }
    }

    /// <summary>The RC state editor of a file whose type is RC-tracked.</summary>
    internal sealed partial class EditDialogState
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Same region pattern as RowContext: the dialog numbers its frames inside the region,
            // and the outer sequence moves on by one.
            builder.OpenRegion(index);
            new EditDialogFragment(coreComp, rcNCFileEditables, row, comp).Invoke(builder);
            builder.CloseRegion();
            return index + 1;
        }
    }

    /// <summary>The last change, kept on one line.</summary>
    internal sealed partial class FolderRowPlaceholder
    {
        public override NodeRenderFragment Invoke(NCFolderObjectFile row) =>
            component<MudText>(new AttrRenderFragment(NoWrapStyleFragment.Invoke), new NodeRenderFragment(new FolderDateFragment(row).Invoke));
    }

    /// <summary>The comment as text (read-only rows).</summary>
    internal sealed partial class FolderRowFactory
    {
        public override NodeRenderFragment Invoke(NCFolderObjectFile row) =>
            component<MudText>(new AttrRenderFragment(NoWrapSpanFragment.Invoke), new NodeRenderFragment(new FolderTextFragment(row).Invoke));
    }

    internal sealed partial class DownloadLinkFragment
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            // The component takes index and its three attributes take index + 1 to index + 3, so
            // the next fragment starts at index + 4.
            builder.AddAttribute(index + 1, "Icon", Icons.Material.Filled.Download);
            builder.AddAttribute(index + 2, "Size", Size.Small);
            // With Href set, the button is a link, so the browser fetches LinkUrl itself and no
            // CNCApi call is made.
            builder.AddAttribute(index + 3, "Href", LinkUrl);
            builder.CloseComponent();
            return index + 4;
        }
    }

    /// <summary>The name and comment cells of a row, edited in place.</summary>
    internal sealed partial class FolderObjectRowRenderer
    {
        public override NodeRenderFragment Invoke(NCFolderObjectFile folderFile)
        {
            NCObjectFile row = folderFile.NcobjectsFilesNrNavigation;
            // A new form is made on every call, seeded with the row's stored comment and file
            // name, so each call starts from the stored values.
            var fileForm = new AdaptiveForm<NCFileUpdateDto, string>(new NCFileUpdateDto(row.Comment, null, FSharpOption<string>.Some(row.FileName)));
            var fileFormDefault = fileForm.GetValue();
            // Both cells bind to the same form's UseHasChanges, so an edit in either updates both;
            // fileFormDefault is the form's value at the moment it was made.
            var name = DslAdaptive.adapt.Run(AValModule.bind(new FormRenderer(ncFolder, hook, cncApi, rcNCFileEditables, row, fileFormDefault, fileForm), fileForm.UseHasChanges()));
            var comment = DslAdaptive.adapt.Run(AValModule.bind(new FileFormRenderer2(ncFolder, hook, cncApi, rcNCFileEditables, row, fileForm), fileForm.UseHasChanges()));
            // The name cell is a plain MudTd; the comment cell carries MinWidthStyle.
            return concat(new[] { cell(name), component<MudTd>(new AttrRenderFragment(MinWidthStyle.Invoke), comment) });
        }
    }

    /// <summary>One row of the files table.</summary>
    internal sealed partial class NodeRowRenderer
    {
        public override NodeRenderFragment Invoke(NCFolderObjectFile folderFile)
        {
            NCObjectFile row = folderFile.NcobjectsFilesNrNavigation;
            // ResolveFileEditable gives an adaptive flag; the delete button is remade whenever it
            // changes, with the flag passed as its disabled state.
            var isReadonly = ResolveFileEditable(ncFolder, rcNCFileEditables, row.Nr);
            var delete = DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<bool, NodeRenderFragment>(
                disabled => new NodeRenderFragment(new RowDeleteButtonRenderer(ncFolder, hook, cncApi, row, disabled).Invoke)), isReadonly));
            // The cells follow the header order: revision, state, name and comment (two cells),
            // last change, and one cell holding preview, download, toolbar button and delete.
            return concat(new[]
            {
                cell(new NodeRenderFragment(new RowContext(row).Invoke)),
                cell(new NodeRenderFragment(new EditDialogState(coreComp, rcNCFileEditables, row).Invoke)),
                new FolderObjectRowRenderer(ncFolder, hook, cncApi, rcNCFileEditables).Invoke(folderFile),
                cell(FolderRowPlaceholder.Instance.Invoke(folderFile)),
                cell(concat(new[]
                {
                    LanriNor.Client.CNC.CNCArchiveManager.NCFileExplorer.NCFileExpolorer.Create(row),
                    new NodeRenderFragment(new DownloadLinkFragment($"/api/v1/NCFiles/{row.Nr}/Content?isForDownload=true").Invoke),
                    LanriNor.Client.CNC.CNCArchiveManager.NCFolderToolbar.BuildFileToolbarButton(ncFolder, hook, folderFile),
                    delete,
                })),
            });
        }
    }

    /// <summary>The folder's files table.</summary>
    internal sealed partial class FolderFilesRenderContext
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Any state without an item gives the table an empty list.
            FileList items = files is LoadingState<FileList>.WithItem w ? w.Item : FileList.Empty;
            AttrRenderFragment attrs = new AttrRenderFragment(new ItemsAttributeWriter(items).Invoke);
            attrs = new AttrRenderFragment(new HoverAttributeWriter(attrs).Invoke);
            attrs = new AttrRenderFragment(new ElevationAttributeWriter(attrs).Invoke);
            attrs = new AttrRenderFragment(new MultiSelectionAttributeWriter(attrs).Invoke);
            attrs = new AttrRenderFragment(new DenseAttributeWriter(attrs).Invoke);
            attrs = new AttrRenderFragment(new StripedAttributeWriter(attrs).Invoke);
            attrs = new AttrRenderFragment(new HorizontalScrollbarAttributeWriter(attrs).Invoke);
            attrs = new AttrRenderFragment(new BreakpointAttributeWriter(attrs).Invoke);
            // The table shows its loading state during both the first load and a reload.
            attrs = new AttrRenderFragment(new LoadingAttributeWriter(attrs, files.IsLoading || files.IsReloading).Invoke);
            // The click writer captures selectedFiles as it is at this render and sets the new
            // list through setSelectedFiles.
            attrs = new AttrRenderFragment(new RowClickAttributeWriter(setSelectedFiles, selectedFiles, attrs).Invoke);
            // The row class function is chained last, so rows found in selectedFiles get the
            // selected class.
            attrs = new AttrRenderFragment(new ChainedRenderFragment(attrs, new AttrRenderFragment(new RowClassFuncAttributeWriter(new RowClassSelector(selectedFiles).Invoke).Invoke)).Invoke);
            var rowRenderer = new NodeRowRenderer(ncFolder, hideJobBtn, hook, cncApi, coreComp, processComp, rcNCFileEditables);
            // Six headers, the last one empty, one for each cell that NodeRowRenderer emits.
            string[] headers = { i18n.tran("NC.NCFileSelect.Revision"), i18n.tran("NC.NCFileSelect.State"), i18n.tran("NC.NCFileSelect.FileName"), i18n.tran("NC.NCFileSelect.Comment"), i18n.tran("NC.NCFileSelect.DateModified"), "" };

            builder.OpenComponent<MudTable<NCFolderObjectFile>>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "HeaderContent", new RenderFragment(tb =>
            {
                // HeaderContent runs in its own frame, so its numbering starts at 0.
                int i = 0;
                foreach (string header in headers)
                    i = component<MudTh>(noAttrs, text(header)).Invoke(comp, tb, i);
            }));
            // Each row renders from 0 in its own frame, and rowRenderer.Invoke builds a fresh row
            // node, forms included, every time the row renders.
            builder.AddAttribute(next + 1, "RowTemplate", new RenderFragment<NCFolderObjectFile>(row => tb => rowRenderer.Invoke(row).Invoke(comp, tb, 0)));
            builder.CloseComponent();
            // HeaderContent and RowTemplate took next and next + 1.
            return next + 2;
        }
    }
}
