/*
 * Renders and drives a tool list's detail: a form with the list's fields, its release-state bar,
 * its creation and change info with its tools, delete and save actions, and a dialog that hosts
 * all of it. Loading reads the list by number into the form, then reads the same list again with
 * its release-control entries expanded, and puts the latest state into rcState. Saving creates or
 * updates the list, reloads it by the number the server returns and refreshes the grid; deleting
 * refreshes the grid and calls onDelete. Each server step sets the shared isLoading flag inside a
 * transaction and clears it in a finally block, and the detail's content is bound to that flag.
 * Each render closure takes a starting sequence number and returns the next free one, so closures
 * can be chained.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Tool;
using I18n = Fun.Blazor.I18n.I18n;
using static AppHttpClientExtensions;

namespace RenderFragments
{
    // The tool-list detail's lost pieces: the Invoke bodies of its closures (release-state header,
    // database info, delete button, layout with the actions section, dialog), its load, save and
    // delete steps, and the form's fields (ToolListFormState).
    /// <summary>
    /// A tool list as the server sends it (its number named Nr), read to fill the form's
    /// ToolListCuo, whose number is named Number.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    internal sealed class ToolListRow
    {
        /// <summary>
        /// The arguments come in the same order that LoadToolList passes on to ToolListCuo, so Nr
        /// ends up as the form's Number.
        /// </summary>
        public ToolListRow(int nr, FSharpOption<int> machineNr, string ident, FSharpOption<string> descript, FSharpOption<string> ncp, FSharpOption<string> order, FSharpOption<DateTime> gdate, FSharpOption<DateTime> mdate, string gsign, string msign)
        {
            Nr = nr; MachineNr = machineNr; Ident = ident; Descript = descript; Ncp = ncp; Order = order; Gdate = gdate; Mdate = mdate; Gsign = gsign; Msign = msign;
        }
        /// <summary>
        /// The CompilationMapping indices 0 to 9 follow the constructor order, one per field.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)] public int Nr { get; }
        [CompilationMapping(SourceConstructFlags.Field, 1)] public FSharpOption<int> MachineNr { get; }
        [CompilationMapping(SourceConstructFlags.Field, 2)] public string Ident { get; }
        [CompilationMapping(SourceConstructFlags.Field, 3)] public FSharpOption<string> Descript { get; }
        [CompilationMapping(SourceConstructFlags.Field, 4)] public FSharpOption<string> Ncp { get; }
        [CompilationMapping(SourceConstructFlags.Field, 5)] public FSharpOption<string> Order { get; }
        [CompilationMapping(SourceConstructFlags.Field, 6)] public FSharpOption<DateTime> Gdate { get; }
        [CompilationMapping(SourceConstructFlags.Field, 7)] public FSharpOption<DateTime> Mdate { get; }
        [CompilationMapping(SourceConstructFlags.Field, 8)] public string Gsign { get; }
        [CompilationMapping(SourceConstructFlags.Field, 9)] public string Msign { get; }
    }

    internal static partial class ToolListFragments
    {
        internal sealed partial class FragmentList
        {
            /// <summary>
            /// Passes the stored fragments to RenderAll with the caller's component, builder and
            /// starting sequence, and returns whatever number RenderAll yields.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(nodes, comp, builder, index);
        }

        internal sealed partial class FragmentSequence
        {
            /// <summary>
            /// Same as FragmentList, but over the renders sequence; ToolListFormState builds one of
            /// these from its wrapped grid items.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(renders, comp, builder, index);
        }

        internal sealed partial class FragmentListHolder
        {
            /// <summary>
            /// Same pattern over fragments, so a held sequence renders only when this Invoke is
            /// called.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(fragments, comp, builder, index);
        }

        internal sealed partial class ToolStateFunction
        {
            /// <summary>A saved list (number above 0) shows its release-state bar; a new one none.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int nr) =>
                AValModule.constant(nr > 0
                    ? new NodeRenderFragment(new DivElementFragment(onRCStateChanged, nr).Invoke)
                    : new NodeRenderFragment(EmptyFragment.Invoke));
        }

        internal sealed partial class EditableToolInfoFunction
        {
            /// <summary>
            /// A saved list shows when and by whom it was made and last changed, and its tools
            /// (ToolListToolsList, editable with the form).
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int nr) =>
                AValModule.constant(nr > 0
                    ? new NodeRenderFragment(new PairedFragment(new NodeRenderFragment(MudDividerFragment.Invoke), new NodeRenderFragment(new PairedFragment(toolDbInfo, LanriNor.Client.Components.ToolList.ToolListToolsList.Create(nr, isEditable)).Invoke)).Invoke)
                    : new NodeRenderFragment(NoOpFragment.Invoke));
        }

        internal sealed partial class ToolDeleteContext
        {
            /// <summary>
            /// The delete button of a saved list, for a user who may create lists and a list not
            /// past the second release level; nothing otherwise.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int nr)
            {
                // All three conditions must pass: a saved list (nr above 0), ListLevel 0 or 1, and
                // the create right. For example, list 5 at ListLevel 2 gets no button even when
                // the user has the right.
                if (nr <= 0 || ListLevel > 1 || !Stores.HasAnyRight(store, SystemRight.ToolListCreate))
                {
                    // The hidden case still returns a constant fragment, so the binding on rcState
                    // always has a value.
                    return AValModule.constant(new NodeRenderFragment(PassThroughFragment.Invoke));
                }
                // DeleteToolTask carries the list number, and DeleteToolList uses it when the
                // button fires; the null arguments leave DeleteBtn's optional settings unset.
                return AValModule.constant(DeleteBtn.Create(new DeleteToolTask(onDelete, hook, toolApi, isLoading, nr), null, null, null, null, null, null, null, null, null, null));
            }
        }

        internal sealed partial class ToolListRenderClosure
        {
            /// <summary>After the first render: a saved list is loaded into the form with its state.</summary>
            public override Task Invoke(Unit unitVar0) =>
                toolListNr == null ? Task.CompletedTask : LoadToolList(toolApi, isLoading, rcState, toolListForm, toolListNr.Value);
        }

        /// <summary>
        /// Reads the list into the form and its latest release state into rcState, with the loader
        /// shown meanwhile.
        /// </summary>
        internal static async Task<Unit> LoadToolList(ToolApi toolApi, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<ToolListCuo, string> toolListForm, int nr)
        {
            // ChangeableValue may only be changed inside a transaction, so that adaptive readers
            // such as the content bound to isLoading see the change.
            TransactionModule.transact<Unit>(new SetLoadingFlag(isLoading));
            // The finally block clears the flag even when a request throws, so the loader cannot
            // get stuck.
            try
            {
                // With no query (null), only the list's own fields are read.
                var list = await toolApi.GetToolList<ToolListRow>(nr, null);
                // If this first read fails, the form keeps its current value, but the history
                // request below still runs.
                if (list.IsOk)
                {
                    ToolListRow row = list.ResultValue;
                    toolListForm.SetValue(new ToolListCuo(row.Nr, row.MachineNr, row.Ident, row.Descript, row.Ncp, row.Order, row.Gdate, row.Mdate, row.Gsign, row.Msign));
                }
                // Builds an OData expand of RctoolLists with its entries ordered by Id descending,
                // so the highest Id comes first.
                var query = FSharpList<Fun.OData.Query.Query>.Cons(
                    Fun.OData.Query.Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Fun.OData.Query.Query>>>.Cons(
                        Tuple.Create("RctoolLists", FSharpList<Fun.OData.Query.Query>.Cons(Fun.OData.Query.Query.NewOrderBy("Id desc"), FSharpList<Fun.OData.Query.Query>.Empty)),
                        FSharpList<Tuple<string, FSharpList<Fun.OData.Query.Query>>>.Empty)),
                    FSharpList<Fun.OData.Query.Query>.Empty);
                // The same endpoint is read a second time, now typed to hold the expanded
                // release-control entries.
                var history = await toolApi.GetToolList<xn<FSharpList<RCHistory>>>(nr, FSharpOption<FSharpList<Fun.OData.Query.Query>>.Some(query));
                // The entries are null when the response has no expansion, so rcState is only
                // pushed when they exist.
                if (history.IsOk && history.ResultValue.RctoolLists != null)
                {
                    // Because of the descending order, the first entry here is the one with the
                    // highest Id.
                    PushFirstRCState(rcState, history.ResultValue);
                }
            }
            finally
            {
                TransactionModule.transact<Unit>(new ClearLoadingFlagOnDone(isLoading));
            }
            // Null is F#'s unit value, which the Task<Unit> signature requires.
            return null;
        }

        /// <summary>
        /// Creates (number 0) or updates the list; on success the form is read again from the
        /// server, the lists grid reloads and onSaved is told; a failure is shown.
        /// </summary>
        internal static async Task SaveToolList(FSharpOption<FSharpFunc<Unit, Unit>> onSaved, IComponentHook hook, ToolApi toolApi, ISnackbar snackbar, I18n i18n, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<ToolListCuo, string> toolListForm, Unit _)
        {
            // The form value is taken once at the start, so edits made while the request runs are
            // not sent.
            ToolListCuo list = toolListForm.GetValue();
            TransactionModule.transact<Unit>(new SetLoadingFlagOnSave(isLoading));
            FSharpResult<int, HttpError> result;
            try
            {
                // Number 0 marks a list the server does not know yet. Both calls return the list's
                // number: a new list might come back as 42.
                result = list.Number == 0 ? await toolApi.CreateToolList(list) : await toolApi.UpdateToolList(list);
            }
            finally
            {
                // The flag is cleared before LoadToolList runs, because that method sets it again
                // and clears it itself.
                TransactionModule.transact<Unit>(new ClearLoadingFlagOnSave(isLoading));
            }
            if (result.IsOk)
            {
                // The success message appears before the reload, so it shows even if the reload
                // then fails.
                snackbar.Add(i18n.tran("Common.MsgSaveSuccess", Array.Empty<object>()), Severity.Success, null, null);
                // The form is reloaded from the returned number. A new list therefore goes from
                // Number 0 to, say, 42, and saving it again updates it instead of creating
                // another.
                await LoadToolList(toolApi, isLoading, rcState, toolListForm, result.ResultValue);
                await LanriNor.Client.Components.ToolList.Hooks.RefreshGrid(hook, null, null);
                // A None option is null, so a missing onSaved is skipped.
                if (onSaved != null) onSaved.Value.Invoke(null);
            }
            else
            {
                // Nothing is reloaded on failure, so the user's edits stay in the form next to the
                // error text.
                snackbar.Add(i18n.tran("Common.MsgSaveFailed", Array.Empty<object>()) + " " + result.ErrorValue.ToString(), Severity.Error, null, null);
            }
        }

        /// <summary>Deletes the list; on success the grid reloads and onDelete is told.</summary>
        internal static async Task<Unit> DeleteToolList(FSharpOption<FSharpFunc<Unit, Unit>> onDelete, IComponentHook hook, ToolApi toolApi, ChangeableValue<bool> isLoading, int toolListNr)
        {
            // As in saving, the flag is set in a transaction and cleared in finally, around the
            // request only.
            TransactionModule.transact<Unit>(new SetLoadingTrue(isLoading));
            FSharpResult<Unit, HttpError> result;
            try
            {
                result = await toolApi.DeleteToolList(toolListNr);
            }
            finally
            {
                TransactionModule.transact<Unit>(new ClearLoadingFlag(isLoading));
            }
            // On failure nothing is shown and onDelete is not called; the result is simply
            // dropped.
            if (result.IsOk)
            {
                // The grid reloads before onDelete runs, so a handler that closes the dialog runs
                // after the refresh has been awaited.
                await LanriNor.Client.Components.ToolList.Hooks.RefreshGrid(hook, null, null);
                if (onDelete != null) onDelete.Value.Invoke(null);
            }
            return null;
        }

        internal sealed partial class ToolDetailArgs
        {
            /// <summary>
            /// The detail (or a loader while it loads) and its actions, delete and save; the
            /// actions go to the named section when one is given, else below the detail.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The content is rebuilt whenever isLoading changes, which is how the loader and
                // the form replace each other.
                var content = DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new RcStateFragmentBinder(onSaved, hook, store, i18n, rcState, toolListNr, toolListForm), isLoading));
                // Binding to rcState lets the delete button appear or disappear as the release
                // level changes; with showDeleteBtn false, a placeholder is used instead.
                var delete = showDeleteBtn
                    ? DslAdaptive.adapt.Run(AValModule.bind<short, NodeRenderFragment>(new ToolListFormFieldBinder(onDelete, hook, store, toolApi, isLoading, toolListForm), rcState))
                    : new NodeRenderFragment(PassThroughIndexFragment.Invoke);
                // The save renderer takes the delete fragment, so both buttons render together as
                // one actions fragment.
                var actions = new NodeRenderFragment(new SaveButtonRenderer(onSaved, hook, store, toolApi, snackbar, i18n, isLoading, rcState, toolListForm, delete).Invoke);
                // The content always comes first, starting at the caller's index.
                int next = content.Invoke(comp, builder, index);
                // A None section name (null) puts the actions inline, straight after the content.
                if (actionsSectionName == null)
                {
                    return actions.Invoke(comp, builder, next);
                }
                // The actions are handed to a SectionContent instead, so they appear wherever a
                // SectionOutlet with the same name is placed, such as the dialog's
                // DetailActionsSectionOutlet.
                builder.OpenComponent<SectionContent>(next);
                // The name writer starts right after the component's slot, and ChildContent takes
                // the number it returns.
                int attr = new SectionNameWriter(actionsSectionName.Value).Invoke(comp, builder, next + 1);
                // The actions are wrapped in their own RenderFragment, so their sequence numbers
                // start again inside it and do not clash with this builder's numbers.
                builder.AddAttribute(attr, "ChildContent", new RenderFragment(new RenderFragmentInvoker2(comp, actions).Invoke));
                builder.CloseComponent();
                return attr + 1;
            }
        }

        internal sealed partial class ToolDialogState
        {
            /// <summary>
            /// The detail in a dialog: title with a close button, the detail with its actions in
            /// the dialog's actions area; saving a new list or deleting closes it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // MudDialog takes the caller's index, and its attributes are numbered from index +
                // 1.
                builder.OpenComponent<MudDialog>(index);
                var titleText = new NodeRenderFragment(new ContentRenderer(Localizer.tran("WT.ToolList.Detail", Array.Empty<object>())).Invoke);
                var title = new NodeRenderFragment(new DialogTitleRenderer(onClose, titleText).Invoke);
                var titleAttrs = new AttrRenderFragment(new AttrFragmentForwarder(new AttrRenderFragment(new TitleContentRenderer(title).Invoke)).Invoke);
                // The section name given here is the one DetailActionsSectionOutlet renders, so
                // the detail's buttons appear in the dialog's actions area. The save handler
                // closes the dialog only when no list number was given; the delete handler always
                // closes it.
                var detail = LanriNor.Client.Components.ToolList.ToolListDetail.Create(
                    toolListNr,
                    FSharpOption<string>.Some("toolist-detail-actions"),
                    null,
                    FSharpOption<FSharpFunc<Unit, Unit>>.Some(new SaveThenCloseHandler(onClose, toolListNr, onSaved)),
                    FSharpOption<FSharpFunc<Unit, Unit>>.Some(new DeleteThenCloseHandler(onClose, onDelete)));
                // TitleContent is written first, then DialogContent in the next slot.
                var attrs = new AttrRenderFragment(new DialogContentRenderer(titleAttrs, detail).Invoke);
                // With index 0, MudDialog is at 0, TitleContent at 1 and DialogContent at 2, so
                // next is 3.
                int next = attrs.Invoke(comp, builder, index + 1);
                var actions = new NodeRenderFragment(DetailActionsSectionOutlet.Invoke);
                // DialogActions takes slot next (3 in the example above), and its outlet renders
                // in its own fragment starting at 0.
                builder.AddAttribute(next, "DialogActions", new RenderFragment(new DefaultComponentFragmentHolder(actions, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                // Returns one past DialogActions, which is 4 in the example.
                return next + 1;
            }
        }

        /// <summary>An optional text field of the list as a text binding: "" stands for None.</summary>
        internal static IAdaptiveValue<Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>> OptionalText(
            AdaptiveForm<ToolListCuo, string> form, Expression<Func<ToolListCuo, FSharpOption<string>>> field) =>
            AValModule.map(FuncConvert.FromFunc<Tuple<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, FSharpList<string>>, Tuple<Tuple<string, FSharpFunc<string, Unit>>, FSharpList<string>>>(x =>
                Tuple.Create(
                    Tuple.Create(x.Item1.Item1 == null ? "" : x.Item1.Item1.Value,
                        FuncConvert.FromFunc<string, Unit>(s => x.Item1.Item2.Invoke(string.IsNullOrEmpty(s) ? null : FSharpOption<string>.Some(s)))),
                    x.Item2)),
                form.UseFieldWithErrors(field));

        /// <summary>
        /// Writes one Label attribute and takes one slot; each form field gets one of these as its
        /// extra attribute fragment.
        /// </summary>
        internal static AttrRenderFragment LabelAttr(string label) => (comp, builder, index) =>
        {
            builder.AddAttribute(index, "Label", label);
            return index + 1;
        };

        internal sealed partial class ToolListFormState
        {
            /// <summary>
            /// render1 (the release-state bar), then the list's fields: ident (required),
            /// description, NC program, order and machine.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The release-state bar renders first, and the field grid continues from the
                // number it returns.
                int next = render1.Invoke(comp, builder, index);
                // Ident binds its string field directly. Description, NC program and order go
                // through OptionalText, so clearing their text stores None instead of an empty
                // string.
                var fields = new List<NodeRenderFragment>
                {
                    BindTextField(isEditable, "", toolListForm.UseFieldWithErrors(x => x.Ident), LabelAttr(I18n.tran("WT.ToolList.cmtIdent", Array.Empty<object>()))),
                    BindTextField(isEditable, "", OptionalText(toolListForm, x => x.Descript), LabelAttr(I18n.tran("WT.ToolList.cmtDescript", Array.Empty<object>()))),
                    BindTextField(isEditable, "", OptionalText(toolListForm, x => x.Ncp), LabelAttr(I18n.tran("WT.ToolList.cmtNCP", Array.Empty<object>()))),
                    BindTextField(isEditable, "", OptionalText(toolListForm, x => x.Order), LabelAttr(I18n.tran("WT.ToolList.cmtOrder", Array.Empty<object>()))),
                    new NodeRenderFragment(new DIComponentRenderer(toolListForm, isEditable).Invoke),
                };
                var items = new List<NodeRenderFragment>();
                foreach (var field in fields)
                {
                    // Each field is wrapped in its own MudItem, sized by GridSizeRenderer, so all
                    // fields share one grid layout.
                    items.Add(new NodeRenderFragment(new MudItemFragment(new AttrRenderFragment(GridSizeRenderer.Invoke), field).Invoke));
                }
                // The grid gets no extra attributes, and its children are the wrapped items in the
                // order listed above.
                return new GridFragment(new AttrRenderFragment(NoOpFragment.Invoke), new NodeRenderFragment(new FragmentSequence(items).Invoke)).Invoke(comp, builder, next);
            }
        }
    }
}
