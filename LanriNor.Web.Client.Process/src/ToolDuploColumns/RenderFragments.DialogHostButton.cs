/*
 * Builds a button that opens a tool machine setup dialog, and the dialog that it opens.
 * IconButtonHostComponent mounts a DI component keyed by its Key, whose render function
 * (IconButtonFactory) renders an icon button; clicking it runs OpenDialogAction, which shows a
 * dialog through the shared Dialogs helper with DialogBodyFactory as its body. DialogHostComponent
 * does the same for the dialog content: DialogContentFactory resolves the hook, store, API and
 * dialog service, creates the adaptive state for allocations, job, tool cart and transfer target,
 * and hands it to the toolbar, the grid and DialogRenderer. Each render method takes a sequence
 * index and returns the next free one, so fragments can be chained in one builder.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using static Fun.Blazor.Utils.Internal;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share;
using Allocation = LanriNor.Client.Process.MachiningToolLean.Allocation;
using Job = LanriNor.Client.Process.MachiningToolLean.Job;
using FunDialogProps = LanriNor.Client.Share.Dialogs.FunDialogProps;
using IconButton = LanriNor.Client.Share.BasicControls.IconButton;

namespace ToolDuploColumns
{
    internal static partial class RenderFragments
    {
        internal sealed partial class DialogRenderer
        {
            /// <summary>
            /// Emits a MudDialog whose title slot holds either a header (title plus close) or just
            /// a close button, and whose DialogContent holds the body built from the toolbar, table
            /// and shared state; returns the next free sequence number after everything it wrote.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDialog>(index);

                // An explicit title wins even when it is an empty string; only a missing title
                // falls back to the translated default, so passing Some("") yields the
                // close-button-only layout below.
                string title = dialogTitle != null
                    ? dialogTitle.Value
                    : i18n.tran("Domain.MachiningLean.ToolMachineSetup.Title", Array.Empty<object>());

                AttrRenderFragment titleContent;
                // With no visible title the header would be empty, so only the close button bound
                // to onClose is rendered in the title slot.
                if (string.IsNullOrEmpty(title))
                {
                    NodeRenderFragment closeButton = new NodeRenderFragment(new CloseButtonRenderer(onClose).Invoke);
                    AttrRenderFragmentWrapper wrapper = AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(
                        new AttrRenderFragment(new NodeFragmentWrapper(closeButton).Invoke));
                    titleContent = new AttrRenderFragment(new AttrFragmentRenderer(wrapper.Item).Invoke);
                }
                else
                {
                    // The title string is wrapped as a text node and passed into the header
                    // renderer together with onClose, so the header shows the text and a close
                    // control.
                    NodeRenderFragment titleText = new NodeRenderFragment(new ContentRenderer(title).Invoke);
                    NodeRenderFragment header = new NodeRenderFragment(new DialogHeaderRenderer(onClose, titleText).Invoke);
                    AttrRenderFragmentWrapper wrapper = AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(
                        new AttrRenderFragment(new HeaderFragmentWrapper(header).Invoke));
                    titleContent = new AttrRenderFragment(new AttributeFragmentWrapper(wrapper.Item).Invoke);
                }

                // The body receives the same adaptive values (warning message, tool cart id,
                // transfer target) that the toolbar and table use, so changes made through either
                // are seen by all of them.
                NodeRenderFragment body = new NodeRenderFragment(
                    new DialogBodyRenderer(i18n, jobWarningMessage, toolCartId, transferTargetLoc, toolbar, table).Invoke);

                // The title fragment writes its attributes starting at index + 1 and reports where
                // it stopped; DialogContent must use that returned number rather than a fixed
                // offset because the two title branches may consume a different count.
                int next = titleContent.Invoke(comp, builder, index + 1);
                builder.AddAttribute(
                    next,
                    "DialogContent",
                    new RenderFragment(new DialogContentRenderer(body, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                // One sequence number was used by the DialogContent attribute, so the caller
                // continues at next + 1.
                return next + 1;
            }
        }

        /// <summary>
        /// Render function for the DI component mounted by DialogHostComponent: given the resolved
        /// services it sets up per-dialog state once and returns the fragment that draws the
        /// dialog.
        /// </summary>
        internal sealed class DialogContentFactory
            : FSharpFunc<Tuple<IComponentHook, IShareStore, ProcessApi, IDialogService>, Task<NodeRenderFragment>>
        {
            public int mlocationId;
            public int jobId;
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<bool> allowEdit;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public FSharpOption<string> dialogTitle;

            internal DialogContentFactory(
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

            /// <summary>
            /// Every value created here lives as long as this DI component instance; the returned
            /// task is already completed, so no awaiting happens before the first render.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ProcessApi, IDialogService> services)
            {
                IComponentHook hook = services.Item1;
                IShareStore store = services.Item2;
                ProcessApi api = services.Item3;
                IDialogService dialogService = services.Item4;

                // Reads the current i18n instance once; translations used later come from this
                // captured value, not from a live subscription.
                Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(store).Value;

                // A missing allowEdit means editing is allowed; only an explicit Some(false) turns
                // it off.
                bool canEdit = Operators.DefaultArg(allowEdit, true);

                // Moderation is granted when the user holds either of the two setup rights, not
                // both.
                bool canModerate = Stores.HasAnyRight(
                    store,
                    new[] { SystemRight.MachiningLeanProcessSetup, SystemRight.MachiningLeanMlocationSetup });

                // Starts as NotStartYet so the views can tell a load that has not begun from an
                // empty result.
                var allocationState = new ChangeableValue<LoadingState<FSharpList<Allocation>>>(
                    LoadingState<FSharpList<Allocation>>.NotStartYet);

                var isFirstLoad = new ChangeableValue<bool>(true);
                var jobWarningMessage = new ChangeableValue<FSharpOption<string>>(null);

                var machineLocationGridCtx = new ChangeableValue<FSharpOption<MudDataGrid<Allocation>>>(null);

                // Job starts as None; toolCartId is derived from it through the shared selector,
                // so it updates whenever job is replaced and is None until a job is known.
                var job = new ChangeableValue<FSharpOption<Job>>(null);

                IAdaptiveValue<FSharpOption<int>> toolCartId =
                    AValModule.map<FSharpOption<Job>, FSharpOption<int>>(AllocationColumns2.JobCartIdSelector.Instance, job);

                // Shared target location for a transfer; it starts as None and is passed to the
                // loader, toolbar, grid and body so they read the same value.
                var transferTargetLoc = new ChangeableValue<FSharpOption<int>>(null);

                // Grid context identified by the "tool-machine-setup" string; the grid reader
                // wraps machineLocationGridCtx so the context can reach the MudDataGrid instance
                // once the grid stores it there.
                global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<Allocation, object> ctx =
                    global::LanriNor.Client.Components.DataGridExtensions.CreateDataGridContext<Allocation, object>(
                        hook,
                        "tool-machine-setup",
                        new AllocationColumns2.GridReader(machineLocationGridCtx),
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

                // Registered as an initialization task of this hook, so allocations, job and
                // transfer target are loaded after the component initializes rather than on every
                // render.
                hook.AddInitializedTask(
                    new LoadAllocationsTask(mlocationId, jobId, hook, api, dialogService, allocationState, job, toolCartId, transferTargetLoc));

                // The toolbar receives the same mutable state cells as the loader so actions there
                // can update allocations and the first-load flag that the grid also reads.
                NodeRenderFragment toolbar = new NodeRenderFragment(
                    new AllocationsView(
                        mlocationId,
                        jobId,
                        onClose,
                        onFinished,
                        hook,
                        api,
                        dialogService,
                        i18n,
                        canEdit,
                        canModerate,
                        allocationState,
                        isFirstLoad,
                        job,
                        toolCartId,
                        transferTargetLoc).Invoke);

                // The table is rebuilt whenever ctx.gridRefreshKey changes: the key is bound
                // through GridRefreshBinder and adapted into a fragment, so changing the key
                // forces a fresh grid instead of patching the old one.
                NodeRenderFragment table = Fun.Blazor.DslAdaptive.adapt.Run(
                    AValModule.bind<string, NodeRenderFragment>(
                        new GridRefreshBinder(
                            mlocationId,
                            jobId,
                            hook,
                            api,
                            dialogService,
                            i18n,
                            canEdit,
                            allocationState,
                            isFirstLoad,
                            machineLocationGridCtx,
                            job,
                            toolCartId,
                            transferTargetLoc,
                            ctx),
                        ctx.gridRefreshKey));

                // The dialog fragment is created once here; its dynamic parts update through the
                // adaptive values captured above.
                return Task.FromResult(new NodeRenderFragment(
                    new DialogRenderer(onClose, dialogTitle, i18n, jobWarningMessage, toolCartId, transferTargetLoc, toolbar, table).Invoke));
            }
        }

        /// <summary>
        /// Mounts the dialog content as a static DI component keyed by Key, so Blazor keeps or
        /// replaces the instance, and with it all state built in DialogContentFactory, according to
        /// that key.
        /// </summary>
        internal sealed class DialogHostComponent
        {
            public int mlocationId;
            public int jobId;
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<bool> allowEdit;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public FSharpOption<string> dialogTitle;
            public Tuple<string, int, int> Key;

            public DialogHostComponent(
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
                this.Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, ProcessApi, IDialogService>>>(index);
                // SetKey must directly follow OpenComponent; a different Key value makes Blazor
                // discard the old instance and its state.
                builder.SetKey(Key);
                builder.AddAttribute(
                    index + 1,
                    "RenderFn",
                    new DialogContentFactory(mlocationId, jobId, onClose, allowEdit, onFinished, dialogTitle));
                // IsStatic is passed as true to the DI component together with the render
                // function.
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                // Three sequence numbers were used (component, RenderFn, IsStatic), so the next
                // fragment starts at index + 3.
                return index + 3;
            }
        }

        /// <summary>
        /// Dialog body passed to ShowDialog: turns the dialog props supplied by the dialog service
        /// into the ToolMachineSetup dialog, wiring the props' Close as its onClose.
        /// </summary>
        internal sealed class DialogBodyFactory : FSharpFunc<FunDialogProps, NodeRenderFragment>
        {
            public int mlocationId;
            public int jobId;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public FSharpOption<string> dialogTitle;
            public FSharpOption<bool> allowEdit;

            internal DialogBodyFactory(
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

            /// <summary>
            /// allowEdit is resolved here to a concrete value and rewrapped as Some, so the called
            /// dialog always receives an explicit flag, true when the caller gave none.
            /// </summary>
            public override NodeRenderFragment Invoke(FunDialogProps ctx)
            {
                return LanriNor.Client.Process.ToolMachineSetup.Dialog(
                    mlocationId,
                    jobId,
                    ctx.Close,
                    FSharpOption<bool>.Some(Operators.DefaultArg(allowEdit, true)),
                    onFinished,
                    dialogTitle);
            }
        }

        /// <summary>
        /// Click handler of the button: opens the setup dialog with the captured ids, callbacks,
        /// title and edit flag using the hook it was created with.
        /// </summary>
        internal sealed class OpenDialogAction : FSharpFunc<Unit, Unit>
        {
            public int mlocationId;
            public int jobId;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public FSharpOption<string> dialogTitle;
            public FSharpOption<bool> allowEdit;
            public IComponentHook hook;

            internal OpenDialogAction(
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

            public override Unit Invoke(Unit _)
            {
                // Medium maximum width with FullWidth set makes the dialog stretch up to that
                // limit rather than size to its content.
                var options = new DialogOptions
                {
                    MaxWidth = MaxWidth.Medium,
                    FullWidth = true
                };

                LanriNor.Client.Share.Dialogs.ShowDialog(
                    hook,
                    options,
                    new DialogBodyFactory(mlocationId, jobId, onFinished, dialogTitle, allowEdit));
                // F# unit is represented as null in .NET, so returning null is the normal unit
                // result.
                return null;
            }
        }

        /// <summary>
        /// Minimal fragment that writes one content value at the given sequence number.
        /// </summary>
        internal sealed class ContentRenderer2
        {
            public object Content;

            public ContentRenderer2(object content)
            {
                this.Content = content;
            }

            /// <summary>
            /// Uses exactly one sequence number, hence index + 1.
            /// </summary>
            internal int Invoke(IComponent _, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Render function for the button's DI component: builds the open-dialog action from the
        /// resolved hook and renders the shared IconButton with the caller's styling options.
        /// </summary>
        internal sealed class IconButtonFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public int mlocationId;
            public int jobId;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public FSharpOption<string> dialogTitle;
            public FSharpOption<string> label;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            public FSharpOption<string> icon;
            public FSharpOption<Size> size;
            public FSharpOption<bool> vertical;
            public FSharpOption<bool> allowEdit;
            public FSharpOption<bool> disableElevation;
            public FSharpOption<bool> disabled;

            internal IconButtonFactory(
                int mlocationId,
                int jobId,
                FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
                FSharpOption<string> dialogTitle,
                FSharpOption<string> label,
                FSharpOption<Variant> variant,
                FSharpOption<Color> color,
                FSharpOption<string> icon,
                FSharpOption<Size> size,
                FSharpOption<bool> vertical,
                FSharpOption<bool> allowEdit,
                FSharpOption<bool> disableElevation,
                FSharpOption<bool> disabled)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.onFinished = onFinished;
                this.dialogTitle = dialogTitle;
                this.label = label;
                this.variant = variant;
                this.color = color;
                this.icon = icon;
                this.size = size;
                this.vertical = vertical;
                this.allowEdit = allowEdit;
                this.disableElevation = disableElevation;
                this.disabled = disabled;
            }

            /// <summary>
            /// The action is created per render with the current hook, so clicking it always uses
            /// the hook of the component that rendered it.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                var openDialog = new OpenDialogAction(mlocationId, jobId, onFinished, dialogTitle, allowEdit, hook);

                // No label option means the button gets no label fragment at all, rather than an
                // empty text node.
                FSharpOption<NodeRenderFragment> labelFragment = label == null
                    ? null
                    : FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new ContentRenderer2(label.Value).Invoke));

                // A caller-supplied icon wins; otherwise the icon returned by GetSwapVerticalIcon
                // is used.
                FSharpOption<string> buttonIcon = icon ?? GetSwapVerticalIcon(null);

                // Elevation is kept unless disableElevation is Some(true); variant, color, size,
                // vertical and disabled pass through unchanged, None included.
                return Task.FromResult(IconButton.Build(
                    openDialog,
                    labelFragment,
                    variant,
                    color,
                    buttonIcon,
                    size,
                    vertical,
                    disabled,
                    FSharpOption<bool>.Some(Operators.DefaultArg(disableElevation, false)),
                    null,
                    null,
                    null));
            }
        }

        /// <summary>
        /// Host for the button: opens a static DI component that resolves the hook and renders
        /// through IconButtonFactory, keyed by Key so a new key value yields a fresh component.
        /// </summary>
        internal sealed class IconButtonHostComponent
        {
            public int mlocationId;
            public int jobId;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public FSharpOption<string> dialogTitle;
            public FSharpOption<string> label;
            public FSharpOption<Variant> variant;
            public FSharpOption<Color> color;
            public FSharpOption<string> icon;
            public FSharpOption<Size> size;
            public FSharpOption<bool> vertical;
            public FSharpOption<bool> allowEdit;
            public FSharpOption<bool> disableElevation;
            public FSharpOption<bool> disabled;
            public Tuple<int, FSharpOption<bool>> Key;

            public IconButtonHostComponent(
                int mlocationId,
                int jobId,
                FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
                FSharpOption<string> dialogTitle,
                FSharpOption<string> label,
                FSharpOption<Variant> variant,
                FSharpOption<Color> color,
                FSharpOption<string> icon,
                FSharpOption<Size> size,
                FSharpOption<bool> vertical,
                FSharpOption<bool> allowEdit,
                FSharpOption<bool> disableElevation,
                FSharpOption<bool> disabled,
                Tuple<int, FSharpOption<bool>> key)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.onFinished = onFinished;
                this.dialogTitle = dialogTitle;
                this.label = label;
                this.variant = variant;
                this.color = color;
                this.icon = icon;
                this.size = size;
                this.vertical = vertical;
                this.allowEdit = allowEdit;
                this.disableElevation = disableElevation;
                this.disabled = disabled;
                this.Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // The key must be set right after OpenComponent; equal Key values let Blazor reuse
                // the existing instance across renders.
                builder.SetKey(Key);
                builder.AddAttribute(
                    index + 1,
                    "RenderFn",
                    new IconButtonFactory(
                        mlocationId,
                        jobId,
                        onFinished,
                        dialogTitle,
                        label,
                        variant,
                        color,
                        icon,
                        size,
                        vertical,
                        allowEdit,
                        disableElevation,
                        disabled));
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                // Three sequence numbers were consumed (component, RenderFn, IsStatic), so the
                // caller continues at index + 3.
                return index + 3;
            }
        }
    }
}
