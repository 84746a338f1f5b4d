/*
 * Builds the tool setup dialog as a tree of Blazor render fragments driven by FSharp.Data.Adaptive
 * values. ToolSetupRenderFunction receives the injected hook, share store, process API and dialog
 * service. It creates the shared changeable cells, registers the initialization task and assembles
 * the toolbar, table and dialog fragment. ToolSetupDialogFragment renders a MudDialog whose
 * content is ToolSetupBody, which stacks the warning, toolbar, divider, transfer panel and table.
 * Each Invoke(comp, builder, index) writes its frames starting at index and returns the next free
 * sequence number, so callers chain the calls in order.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.MachiningToolLean;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.Dialogs;
using static LanriNor.Client.Share.Table;
using LanriNor.Share;

namespace ToolDuploColumns
{
    internal static partial class AllocationFragments
    {
        internal sealed partial class ContentFragmentBinder
        {
            /// <summary>
            /// Node fragment that Invoke renders into a separate RenderFragment, so its sequence
            /// numbering starts again at 0.
            /// </summary>
            public NodeRenderFragment _arg1_1;

            public ContentFragmentBinder(NodeRenderFragment _arg1_1, IComponent comp)
            {
                this._arg1_1 = _arg1_1;
                this.comp = comp;
            }

            /// <summary>
            /// Adapts the stored node fragment to Blazor's RenderFragment delegate shape. Child
            /// content gets its own sequence range, so it starts at 0, and the index the fragment
            /// returns is discarded.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                _arg1_1.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudAlert whose parameters come from attrFragment and whose ChildContent wraps
        /// childFragment.
        /// </summary>
        internal sealed class AlertComponentRenderer
        {
            public AttrRenderFragment attrFragment;
            public NodeRenderFragment childFragment;

            public AlertComponentRenderer(AttrRenderFragment attrFragment, NodeRenderFragment childFragment)
            {
                this.attrFragment = attrFragment;
                this.childFragment = childFragment;
            }

            /// <summary>
            /// The component opens at index, its attributes start at index + 1 and return next,
            /// ChildContent takes next, and next + 1 is returned. For index 4 with attributes
            /// written at 5 and 6, next is 7, ChildContent uses 7 and 8 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudAlert>(index);
                int next = attrFragment.Invoke(comp, builder, index + 1);
                // The binder captures comp so the child content renders against the same component
                // as the alert.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ContentFragmentBinder(childFragment, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed partial class ToolCartTitleSelector : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Captures the translator and the tool cart id chosen by the outer bind, so the inner
            /// bind over the transfer target can use both.
            /// </summary>
            public Fun.Blazor.I18n.I18n i18n;
            public FSharpOption<int> toolCartId;

            internal ToolCartTitleSelector(Fun.Blazor.I18n.I18n i18n, FSharpOption<int> toolCartId)
            {
                this.i18n = i18n;
                this.toolCartId = toolCartId;
            }
        }

        /// <summary>
        /// Outer step of a two-level bind. For each tool cart id it binds again over
        /// transferTargetLoc, so the resulting fragment changes when either value changes.
        /// </summary>
        internal sealed class TransferTargetBinder2 : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<FSharpOption<int>> transferTargetLoc;

            internal TransferTargetBinder2(Fun.Blazor.I18n.I18n i18n, ChangeableValue<FSharpOption<int>> transferTargetLoc)
            {
                this.i18n = i18n;
                this.transferTargetLoc = transferTargetLoc;
            }

            /// <summary>
            /// A new ToolCartTitleSelector is created for each tool cart id and closes over that
            /// id. The inner bind then maps each transfer target value through it.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> toolCartId)
            {
                return AValModule.bind<FSharpOption<int>, NodeRenderFragment>(new ToolCartTitleSelector(i18n, toolCartId), transferTargetLoc);
            }
        }

        /// <summary>
        /// Renders the dialog body as a flex column holding, in order, the job warning, the
        /// toolbar, a divider, the transfer panel and the table.
        /// </summary>
        internal sealed class ToolSetupBody
        {
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<FSharpOption<string>> jobWarningMessage;
            public IAdaptiveValue<FSharpOption<int>> toolCartId;
            public ChangeableValue<FSharpOption<int>> transferTargetLoc;
            public NodeRenderFragment toolbar;
            public NodeRenderFragment table;

            public ToolSetupBody(
                Fun.Blazor.I18n.I18n i18n,
                ChangeableValue<FSharpOption<string>> jobWarningMessage,
                IAdaptiveValue<FSharpOption<int>> toolCartId,
                ChangeableValue<FSharpOption<int>> transferTargetLoc,
                NodeRenderFragment toolbar,
                NodeRenderFragment table)
            {
                this.i18n = i18n;
                this.jobWarningMessage = jobWarningMessage;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
                this.toolbar = toolbar;
                this.table = table;
            }

            /// <summary>
            /// Sequence layout: the div opens at index, its style takes index + 1, and the children
            /// start at index + 2, each returning the next free number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                int seq = index + 1;
                // The style declares height twice; the later calc value wins in CSS. This caps the
                // column at the viewport height minus 200px, with overflow hidden.
                builder.AddAttribute(seq, "style", "height: 100%; display: flex; flex-direction: column; align-items: stretch; overflow: hidden; height: calc(100vh - 200px); background-color: var(--mud-palette-background-grey); ");
                seq++;

                // The warning fragment is rebuilt whenever jobWarningMessage changes.
                // EmptyKeyBinder produces the fragment for each option value, None included.
                NodeRenderFragment warning = DslAdaptive.adapt.Run(AValModule.bind<FSharpOption<string>, NodeRenderFragment>(EmptyKeyBinder.Instance, jobWarningMessage));
                seq = warning.Invoke(comp, builder, seq);

                seq = toolbar.Invoke(comp, builder, seq);

                // The divider uses two sequence numbers, one for the component and one for its
                // style, hence seq += 2. flex-grow 0 keeps it from growing inside the column.
                builder.OpenComponent<MudDivider>(seq);
                builder.AddAttribute(seq + 1, "style", "flex-grow: 0; ");
                seq += 2;
                builder.CloseComponent();

                // transfer panel (bound to the tool cart id)
                NodeRenderFragment transferPanel = DslAdaptive.adapt.Run(AValModule.bind<FSharpOption<int>, NodeRenderFragment>(new TransferTargetBinder2(i18n, transferTargetLoc), toolCartId));
                seq = transferPanel.Invoke(comp, builder, seq);

                seq = table.Invoke(comp, builder, seq);
                builder.CloseElement();
                // CloseElement takes no sequence number, so the returned value is the one after
                // the table's last frame.
                return seq;
            }
        }

        /// <summary>
        /// Adapts a node fragment to RenderFragment with an optional component. DefaultArg turns
        /// None into null, and the fragment then renders with a null component.
        /// </summary>
        internal sealed class OptionalComponentFragment
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public OptionalComponentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Renders the MudDialog shell: a title area with a close action, and the tool setup body
        /// as DialogContent.
        /// </summary>
        internal sealed class ToolSetupDialogFragment
        {
            public FSharpFunc<Unit, Unit> onClose;
            /// <summary>
            /// Explicit dialog title; when it is None, the translated default title is used.
            /// </summary>
            public FSharpOption<string> dialogTitle;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<FSharpOption<string>> jobWarningMessage;
            public IAdaptiveValue<FSharpOption<int>> toolCartId;
            public ChangeableValue<FSharpOption<int>> transferTargetLoc;
            public NodeRenderFragment toolbar;
            public NodeRenderFragment table;

            public ToolSetupDialogFragment(
                FSharpFunc<Unit, Unit> onClose,
                FSharpOption<string> dialogTitle,
                Fun.Blazor.I18n.I18n i18n,
                ChangeableValue<FSharpOption<string>> jobWarningMessage,
                IAdaptiveValue<FSharpOption<int>> toolCartId,
                ChangeableValue<FSharpOption<int>> transferTargetLoc,
                NodeRenderFragment toolbar,
                NodeRenderFragment table)
            {
                this.onClose = onClose;
                this.dialogTitle = dialogTitle;
                this.i18n = i18n;
                this.jobWarningMessage = jobWarningMessage;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
                this.toolbar = toolbar;
                this.table = table;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDialog>(index);

                // A null dialogTitle is the F# None, so it falls back to the translation key. Some
                // of an empty string is kept and then takes the empty-title branch below.
                string title = dialogTitle != null
                    ? dialogTitle.Value
                    : i18n.tran("Domain.MachiningLean.ToolSetup.Title", Array.Empty<object>());

                AttrRenderFragment titleAttrs;
                // With no title text, the title area holds only the close action. Otherwise
                // DialogTitleRenderer combines the title text with the close action built from
                // onClose.
                if (string.IsNullOrEmpty(title))
                {
                    var closeAction = new NodeRenderFragment(new CloseActionFragment(onClose).Invoke);
                    var wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new TitleContentRenderer(closeAction).Invoke));
                    titleAttrs = new AttrRenderFragment(new AttrFragmentFromItem(wrapper.Item).Invoke);
                }
                else
                {
                    var titleText = new NodeRenderFragment(new ObjectContentRenderer(title).Invoke);
                    var titleWithClose = new NodeRenderFragment(new DialogTitleRenderer(onClose, titleText).Invoke);
                    var wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new DialogTitleContentRenderer(titleWithClose).Invoke));
                    titleAttrs = new AttrRenderFragment(new AlertRenderForwarder(wrapper.Item).Invoke);
                }

                var body = new NodeRenderFragment(new ToolSetupBody(i18n, jobWarningMessage, toolCartId, transferTargetLoc, toolbar, table).Invoke);
                // Title attributes are written from index + 1 and return next. DialogContent takes
                // next, and next + 1 is returned as the first free number after the dialog.
                int next = titleAttrs.Invoke(comp, builder, index + 1);
                // comp is wrapped in Some, so the body renders against the dialog's own component
                // rather than a null one.
                builder.AddAttribute(next, "DialogContent", new RenderFragment(new OptionalComponentFragment(body, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Render function given to the DI component. It turns the injected tuple into the dialog
        /// fragment, creating fresh state cells on every call.
        /// </summary>
        internal sealed class ToolSetupRenderFunction : FSharpFunc<Tuple<IComponentHook, Fun.Blazor.IShareStore, ProcessApi, IDialogService>, Task<NodeRenderFragment>>
        {
            public int mlocationId;
            public int jobId;
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<bool> allowEdit;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public FSharpOption<string> dialogTitle;

            internal ToolSetupRenderFunction(
                int mlocationId,
                int jobId,
                FSharpFunc<Unit, Unit> onClose,
                FSharpOption<bool> allowEdit,
                FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
                FSharpOption<string> dialogTitle)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.onClose = onClose;
                this.allowEdit = allowEdit;
                this.onFinished = onFinished;
                this.dialogTitle = dialogTitle;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, Fun.Blazor.IShareStore, ProcessApi, IDialogService> x)
            {
                var hook = x.Item1;
                var shareStore = x.Item2;
                var processApi = x.Item3;
                var dialogService = x.Item4;
                // The translator is taken from the share store and captured by the toolbar, table
                // and dialog fragments.
                var i18n = ShareStore.GetI18n(shareStore).Value;

                // When allowEdit is None, it defaults to true. editCap is computed separately and
                // is true when the user holds either of the two listed rights.
                bool allowEditValue = Microsoft.FSharp.Core.Operators.DefaultArg(allowEdit, true);
                bool editCap = Stores.HasAnyRight(shareStore, new[] { SystemRight.ProcessMachining, SystemRight.SetToolCartPickingOk });

                // These cells are shared across the initializer, toolbar and table, so a change
                // made through one is seen by the others that hold it. Loading starts as
                // NotStartYet, and edit mode starts on.
                var resultLst = new ChangeableValue<LoadingState<FSharpList<Allocation>>>(LoadingState<FSharpList<Allocation>>.NotStartYet);
                var isEdit = new ChangeableValue<bool>(true);
                // A null here is the F# None, so the warning, the grid reference and the current
                // job all start empty.
                var jobWarningMessage = new ChangeableValue<FSharpOption<string>>(null);
                var grid = new ChangeableValue<FSharpOption<MudDataGrid<Allocation>>>(null);
                var currentJobCVal = new ChangeableValue<FSharpOption<Job>>(null);
                // toolCartId has no state of its own. JobIdSelector derives it from
                // currentJobCVal, and it updates whenever the current job changes.
                var toolCartId = AValModule.map<FSharpOption<Job>, FSharpOption<int>>(JobIdSelector.Instance, currentJobCVal);

                // Transfer target tool cart DB ID input
                var transferTargetLoc = new ChangeableValue<FSharpOption<int>>(null);

                // The grid context is keyed "tool-setup". It provides gridRefreshKey, which the
                // table below binds to.
                var gridContext = global::LanriNor.Client.Components.DataGridExtensions.CreateDataGridContext<Allocation, object>(
                    hook,
                    "tool-setup",
                    new GridRefGetter(grid),
                    FSharpOption<bool>.Some(true),
                    null,
                    null,
                    null,
                    FSharpOption<int>.Some(50),
                    FSharpOption<bool>.Some(false),
                    null,
                    FSharpOption<bool>.Some(false),
                    FSharpOption<bool>.Some(true),
                    FSharpOption<bool>.Some(true),
                    null,
                    null,
                    null);

                // The initialization task registered on the hook receives the cells it fills,
                // including resultLst, currentJobCVal and transferTargetLoc.
                hook.AddInitializedTask(new InitializeTaskFactory(mlocationId, jobId, hook, processApi, dialogService, resultLst, currentJobCVal, toolCartId, transferTargetLoc));

                var toolbar = new NodeRenderFragment(new DialogBodyFragment(mlocationId, jobId, onClose, onFinished, hook, processApi, dialogService, i18n, allowEditValue, editCap, resultLst, isEdit, currentJobCVal, toolCartId, transferTargetLoc).Invoke);

                // GridRefreshBinder rebuilds the table fragment each time gridRefreshKey changes.
                // The binder holds the grid cell and the grid context with the rest of the shared
                // state.
                var table = DslAdaptive.adapt.Run(AValModule.bind<string, NodeRenderFragment>(
                    new GridRefreshBinder(mlocationId, jobId, hook, processApi, dialogService, i18n, allowEditValue, resultLst, isEdit, grid, currentJobCVal, toolCartId, transferTargetLoc, gridContext),
                    gridContext.gridRefreshKey));

                // All fragments are built synchronously, so the returned task is already complete.
                return Task.FromResult(new NodeRenderFragment(new ToolSetupDialogFragment(onClose, dialogTitle, i18n, jobWarningMessage, toolCartId, transferTargetLoc, toolbar, table).Invoke));
            }
        }

        /// <summary>
        /// Renders a DIComponent typed on the injected tuple. It passes ToolSetupRenderFunction as
        /// its render function, built from this host's arguments.
        /// </summary>
        internal sealed class ToolSetupDiHost
        {
            public int mlocationId;
            public int jobId;
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<bool> allowEdit;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public FSharpOption<string> dialogTitle;
            /// <summary>
            /// Blazor key for the DI component. A different key makes Blazor replace the component
            /// instance instead of reusing it.
            /// </summary>
            public Tuple<string, int, int> key;

            public ToolSetupDiHost(
                int mlocationId,
                int jobId,
                FSharpFunc<Unit, Unit> onClose,
                FSharpOption<bool> allowEdit,
                FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
                FSharpOption<string> dialogTitle,
                Tuple<string, int, int> key)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.onClose = onClose;
                this.allowEdit = allowEdit;
                this.onFinished = onFinished;
                this.dialogTitle = dialogTitle;
                this.key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, Fun.Blazor.IShareStore, ProcessApi, IDialogService>>>(index);
                int seq = index + 1;
                // SetKey takes no sequence number. For index 0, the component opens at 0, RenderFn
                // takes 1, IsStatic takes 2, and 3 is returned.
                builder.SetKey(key);
                builder.AddAttribute(seq, "RenderFn", new ToolSetupRenderFunction(mlocationId, jobId, onClose, allowEdit, onFinished, dialogTitle));
                seq++;
                builder.AddAttribute(seq, "IsStatic", true);
                seq++;
                builder.CloseComponent();
                return seq;
            }
        }

        /// <summary>
        /// Maps dialog props to the tool setup dialog, using the dialog's own Close as the onClose
        /// callback.
        /// </summary>
        internal sealed class ToolSetupDialogFactory : FSharpFunc<FunDialogProps, NodeRenderFragment>
        {
            public int mlocationId;
            public int jobId;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public FSharpOption<string> dialogTitle;
            public FSharpOption<bool> allowEdit;

            internal ToolSetupDialogFactory(
                int mlocationId,
                int jobId,
                FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
                FSharpOption<string> dialogTitle,
                FSharpOption<bool> allowEdit)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.onFinished = onFinished;
                this.dialogTitle = dialogTitle;
                this.allowEdit = allowEdit;
            }

            public override NodeRenderFragment Invoke(FunDialogProps ctx)
            {
                return LanriNor.Client.Process.ToolSetup.Dialog(
                    mlocationId,
                    jobId,
                    ctx.Close,
                    FSharpOption<bool>.Some(Microsoft.FSharp.Core.Operators.DefaultArg(allowEdit, true)),
                    onFinished,
                    dialogTitle);
            }
        }

        internal sealed partial class CloseHookHandler : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// Holds the same dialog arguments as ToolSetupDialogFactory plus the component hook,
            /// in a Unit-to-Unit callback shape.
            /// </summary>
            public int mlocationId;
            public int jobId;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public FSharpOption<string> dialogTitle;
            public FSharpOption<bool> allowEdit;
            public IComponentHook hook;

            internal CloseHookHandler(
                int mlocationId,
                int jobId,
                FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
                FSharpOption<string> dialogTitle,
                FSharpOption<bool> allowEdit,
                IComponentHook hook)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.onFinished = onFinished;
                this.dialogTitle = dialogTitle;
                this.allowEdit = allowEdit;
                this.hook = hook;
            }
        }
    }
}
