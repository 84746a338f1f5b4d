/*
 * Builds Blazor render fragments for a tool-planner dialog and for the alert and title pieces
 * around it. Each piece is a small object whose Invoke writes frames into a RenderTreeBuilder. A
 * fragment's Invoke takes a starting sequence number and returns the next free one, so fragments
 * chain: a parent opens a component, lets an attribute fragment write from index+1, then adds its
 * own attribute at the number returned. ToolPlannerHost mounts a keyed DI component whose RenderFn
 * is a PlannerFactory. The factory creates the shared changeable state, registers the job load for
 * initialization and returns a DialogRenderer that lays out the MudDialog from that state.
 */
using System;
using System.Collections.Generic;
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
using LanriNor.Client.Process.MachiningToolLean;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.Dialogs;
using static LanriNor.Client.Share.Table;

namespace ToolDuploColumns
{
    internal static partial class AllocationColumns2
    {
        /// <summary>
        /// Adapts a node fragment and its owning component to the void(RenderTreeBuilder) shape
        /// that RenderFragment needs, so it can be passed as an alert's ChildContent.
        /// </summary>
        internal sealed class AlertChildContentRenderer
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public AlertChildContentRenderer(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            /// <summary>
            /// Child content renders in its own frame region, so numbering restarts at 0 and the
            /// returned next index is not needed.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudAlert whose parameters come from attributes and whose ChildContent is
        /// content. Example: at index 10 the alert opens at 10, SeverityAttribute writes at 11 and
        /// returns 12, ChildContent goes at 12, and 13 is returned.
        /// </summary>
        internal sealed class AlertFragment
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment content;

            public AlertFragment(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudAlert>(index);
                // The attribute fragment must run between Open and Close so its attributes attach
                // to this alert; its return value places ChildContent after whatever it wrote.
                int next = attributes.Invoke(comp, builder, index + 1);
                // The same comp is handed to the content, so nested fragments see the owning
                // component of the alert.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new AlertChildContentRenderer(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Writes nothing and returns index unchanged, so a parent using it puts its next frame at
        /// the same sequence number it passed in.
        /// </summary>
        internal static class EmptyAttrFragment2
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class TitleFragmentSelector : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// The class holds no fields, so this one shared instance serves every caller.
            /// </summary>
            internal static readonly TitleFragmentSelector Instance = new TitleFragmentSelector();

            internal TitleFragmentSelector()
            {
            }
        }

        /// <summary>
        /// Sets the alert's Severity parameter to Error and uses exactly one sequence number.
        /// </summary>
        internal static class SeverityAttribute
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Severity", Severity.Error);
                return index + 1;
            }
        }

        internal sealed class TextContent
        {
            public string text;

            public TextContent(string text)
            {
                this.text = text;
            }

            /// <summary>
            /// Adds text as a single text frame, consuming one sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        /// <summary>
        /// Same shape as AlertChildContentRenderer: turns content plus its component into a
        /// RenderFragment that starts numbering at 0.
        /// </summary>
        internal sealed class ChildContentRenderer3
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ChildContentRenderer3(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Same frame layout as AlertFragment, with MudAlert at index, attributes from index+1 and
        /// ChildContent at the number they return, but the child content goes through
        /// ChildContentRenderer3.
        /// </summary>
        internal sealed class AlertWithContent
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment content;

            public AlertWithContent(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudAlert>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentRenderer3(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Writes no frames; returning index unchanged leaves the caller's numbering where it was.
        /// </summary>
        internal static class EmptyNodeFragment2
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class ToolCartIdSelector : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Captured at construction; the selector maps an optional integer to an adaptive
            /// fragment and holds no other state.
            /// </summary>
            public Fun.Blazor.I18n.I18n i18n;

            internal ToolCartIdSelector(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
        }

        /// <summary>
        /// Empty fragment: adds nothing and hands back the same index.
        /// </summary>
        internal static class EmptyComponentFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class PlannerState
        {
            /// <summary>
            /// Bundles the values the dialog body needs, so DialogRenderer can build the body as
            /// one NodeRenderFragment delegate.
            /// </summary>
            public Fun.Blazor.I18n.I18n i18n;
            public bool useRealDuplo;
            /// <summary>
            /// Changeable, so a value written here later reaches the body; PlannerFactory starts it
            /// as None.
            /// </summary>
            public ChangeableValue<FSharpOption<string>> jobWarningMessage;
            /// <summary>
            /// Derived from the job state, so it tracks whatever job is currently stored there.
            /// </summary>
            public IAdaptiveValue<FSharpOption<int>> toolCartId;
            public NodeRenderFragment toolbar;
            public NodeRenderFragment table;

            public PlannerState(Fun.Blazor.I18n.I18n i18n, bool useRealDuplo, ChangeableValue<FSharpOption<string>> jobWarningMessage, IAdaptiveValue<FSharpOption<int>> toolCartId, NodeRenderFragment toolbar, NodeRenderFragment table)
            {
                this.i18n = i18n;
                this.useRealDuplo = useRealDuplo;
                this.jobWarningMessage = jobWarningMessage;
                this.toolCartId = toolCartId;
                this.toolbar = toolbar;
                this.table = table;
            }
        }

        /// <summary>
        /// Adapts a node fragment to RenderFragment for the dialog content, passing the optional
        /// component along.
        /// </summary>
        internal sealed class ComponentFragment
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ComponentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // F# None is represented as null, so DefaultArg yields a null component when comp
                // is absent. Numbering restarts at 0 in this nested region.
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null), tb, 0);
            }
        }

        /// <summary>
        /// Renders the MudDialog. It picks a title, builds the matching TitleContent attributes,
        /// then hands the planner body to DialogContent.
        /// </summary>
        internal sealed class DialogRenderer
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<string> dialogTitle;
            public Fun.Blazor.I18n.I18n i18n;
            public bool useRealDuplo;
            public ChangeableValue<FSharpOption<string>> jobWarningMessage;
            public IAdaptiveValue<FSharpOption<int>> toolCartId;
            public NodeRenderFragment toolbar;
            public NodeRenderFragment table;

            public DialogRenderer(FSharpFunc<Unit, Unit> onClose, FSharpOption<string> dialogTitle, Fun.Blazor.I18n.I18n i18n, bool useRealDuplo, ChangeableValue<FSharpOption<string>> jobWarningMessage, IAdaptiveValue<FSharpOption<int>> toolCartId, NodeRenderFragment toolbar, NodeRenderFragment table)
            {
                this.onClose = onClose;
                this.dialogTitle = dialogTitle;
                this.i18n = i18n;
                this.useRealDuplo = useRealDuplo;
                this.jobWarningMessage = jobWarningMessage;
                this.toolCartId = toolCartId;
                this.toolbar = toolbar;
                this.table = table;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDialog>(index);

                // An absent option is null, so any supplied dialogTitle, even an empty one, takes
                // precedence over the translated default title.
                string title = dialogTitle != null
                    ? dialogTitle.Value
                    : i18n.tran("Domain.MachiningLean.ToolPlanner.Title", Array.Empty<object>());

                AttrRenderFragment titleAttributes;
                // With an empty title only the close button fills the title area; otherwise the
                // title text and onClose go to DialogTitleRenderer together. For example,
                // dialogTitle Some("") skips the translation and lands in this branch.
                if (string.IsNullOrEmpty(title))
                {
                    NodeRenderFragment closeButton = new NodeRenderFragment(new CloseIconButtonRenderer(onClose).Invoke);
                    AttrRenderFragmentWrapper wrapper = AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new TitleContentRenderer(closeButton).Invoke));
                    titleAttributes = new AttrRenderFragment(new AttributeRenderDelegate(wrapper.Item).Invoke);
                }
                else
                {
                    NodeRenderFragment titleText = new NodeRenderFragment(new ContentRenderer(title).Invoke);
                    NodeRenderFragment titleNode = new NodeRenderFragment(new DialogTitleRenderer(onClose, titleText).Invoke);
                    AttrRenderFragmentWrapper wrapper = AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new DialogTitleContentRenderer(titleNode).Invoke));
                    titleAttributes = new AttrRenderFragment(new DialogAttributeDelegate(wrapper.Item).Invoke);
                }

                // The body is rebuilt on every Invoke, but the changeable values it receives are
                // the same objects each time, so state persists across renders.
                NodeRenderFragment content = new NodeRenderFragment(new PlannerState(i18n, useRealDuplo, jobWarningMessage, toolCartId, toolbar, table).Invoke);
                // Title attributes start right after the open frame, and DialogContent takes the
                // number they return. Example: at index 0 the dialog is at 0, attributes from 1
                // return 3, content goes at 3, and 4 is returned.
                int next = titleAttributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "DialogContent", new RenderFragment(new ComponentFragment(content, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Render function for the DI component. It receives the resolved hook, share store,
        /// process API and dialog service, and builds the planner state and fragments from them.
        /// </summary>
        internal sealed class PlannerFactory : FSharpFunc<Tuple<IComponentHook, IShareStore, ProcessApi, IDialogService>, Task<NodeRenderFragment>>
        {
            public int mlocationId;
            public int jobId;
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<bool> useRealDuplo;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public FSharpOption<string> dialogTitle;

            internal PlannerFactory(int mlocationId, int jobId, FSharpFunc<Unit, Unit> onClose, FSharpOption<bool> useRealDuplo, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, FSharpOption<string> dialogTitle)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.onClose = onClose;
                this.useRealDuplo = useRealDuplo;
                this.onFinished = onFinished;
                this.dialogTitle = dialogTitle;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ProcessApi, IDialogService> services)
            {
                IComponentHook hook = services.Item1;
                IShareStore shareStore = services.Item2;
                ProcessApi machiningApi = services.Item3;
                IDialogService dialogService = services.Item4;

                // Takes the translator's current value at the moment the planner is built.
                Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(shareStore).Value;
                // A caller passing None gets useRealDuplo = true.
                bool useRealDuplo = Microsoft.FSharp.Core.Operators.DefaultArg(this.useRealDuplo, true);

                // These changeable values are the shared state. The load task, toolbar and grid
                // builder receive the same instances, so a change made through one is seen by the
                // others. dataState starts as NotStartYet and loadingState starts as true.
                var dataState = new ChangeableValue<LoadingState<FSharpList<Allocation>>>(LoadingState<FSharpList<Allocation>>.NotStartYet);
                var loadingState = new ChangeableValue<bool>(true);
                var jobWarningMessage = new ChangeableValue<FSharpOption<string>>(FSharpOption<string>.None);
                var dataGrid = new ChangeableValue<FSharpOption<MudDataGrid<Allocation>>>(FSharpOption<MudDataGrid<Allocation>>.None);
                var jobState = new ChangeableValue<FSharpOption<Job>>(FSharpOption<Job>.None);
                // toolCartId is recomputed from jobState by JobCartIdSelector whenever jobState
                // changes.
                IAdaptiveValue<FSharpOption<int>> toolCartId = AValModule.map<FSharpOption<Job>, FSharpOption<int>>(JobCartIdSelector.Instance, jobState);

                // The grid context is named "tool-planner" and reaches the grid through dataGrid,
                // which starts as None.
                global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<Allocation, object> gridContext = global::LanriNor.Client.Components.DataGridExtensions.CreateDataGridContext<Allocation, object>(
                    hook,
                    "tool-planner",
                    new GridReader(dataGrid),
                    FSharpOption<bool>.Some(true),
                    FSharpOption<ChangeableValue<object>>.None,
                    FSharpOption<FSharpFunc<Unit, Unit>>.None,
                    FSharpOption<IEnumerable<string>>.None,
                    FSharpOption<int>.Some(50),
                    FSharpOption<bool>.Some(false),
                    FSharpOption<bool>.None,
                    FSharpOption<bool>.Some(false),
                    FSharpOption<bool>.Some(true),
                    FSharpOption<bool>.Some(true),
                    FSharpOption<FSharpFunc<Unit, Unit>>.None,
                    FSharpOption<FSharpFunc<DataGridState<object>, DataGridState<object>>>.None,
                    FSharpOption<bool>.None);

                // A single handler that takes two allocations in turn. It shares dialogService,
                // dataState and toolCartId with the rest of the planner and is passed to the grid
                // builder.
                FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> moveAllocation = new AllocationMoveHandler(dialogService, i18n, dataState, toolCartId);

                // The job load is deferred to the hook's initialized stage. It receives dataState,
                // jobWarningMessage and jobState, so those must be created before it is
                // registered.
                hook.AddInitializedTask(new JobLoadStarter(mlocationId, jobId, onClose, hook, dialogService, i18n, useRealDuplo, dataState, jobWarningMessage, jobState));

                NodeRenderFragment toolbar = new NodeRenderFragment(new JobAllocationPanel(jobId, onClose, onFinished, hook, i18n, useRealDuplo, dataState, loadingState).Invoke);
                // bind re-runs GridRefreshBuilder whenever gridContext.gridRefreshKey changes, so
                // the table fragment is rebuilt for each new key.
                NodeRenderFragment table = DslAdaptive.adapt.Run(AValModule.bind<string, NodeRenderFragment>(
                    new GridRefreshBuilder(hook, machiningApi, dialogService, i18n, useRealDuplo, dataState, loadingState, dataGrid, jobState, toolCartId, gridContext, moveAllocation),
                    gridContext.gridRefreshKey));

                // Nothing here awaits, so the dialog fragment is returned as an already completed
                // task.
                return Task.FromResult(new NodeRenderFragment(new DialogRenderer(onClose, dialogTitle, i18n, useRealDuplo, jobWarningMessage, toolCartId, toolbar, table).Invoke));
            }
        }

        /// <summary>
        /// Mounts the planner inside a DI component. The Key tuple ties the component instance to
        /// that key, so a different key gives a new instance and with it fresh planner state.
        /// </summary>
        internal sealed class ToolPlannerHost
        {
            public int mlocationId;
            public int jobId;
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<bool> useRealDuplo;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public FSharpOption<string> dialogTitle;
            public Tuple<string, int, int> Key;

            public ToolPlannerHost(int mlocationId, int jobId, FSharpFunc<Unit, Unit> onClose, FSharpOption<bool> useRealDuplo, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, FSharpOption<string> dialogTitle, Tuple<string, int, int> key)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.onClose = onClose;
                this.useRealDuplo = useRealDuplo;
                this.onFinished = onFinished;
                this.dialogTitle = dialogTitle;
                this.Key = key;
            }

            /// <summary>
            /// Uses fixed offsets: the component at index, RenderFn at index+1 and IsStatic at
            /// index+2, so index+3 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, ProcessApi, IDialogService>>>(index);
                // SetKey applies to the component frame just opened, so it sits between
                // OpenComponent and the attributes.
                builder.SetKey(Key);
                builder.AddAttribute(index + 1, "RenderFn", new PlannerFactory(mlocationId, jobId, onClose, useRealDuplo, onFinished, dialogTitle));
                builder.AddAttribute(index + 2, "IsStatic", (object)true);
                builder.CloseComponent();
                return index + 3;
            }
        }

        internal sealed partial class DialogPropsFactory : FSharpFunc<FunDialogProps, NodeRenderFragment>
        {
            /// <summary>
            /// Settings captured for building the dialog from FunDialogProps; this class holds only
            /// these five fields.
            /// </summary>
            public int mlocationId;
            public int jobId;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public FSharpOption<string> dialogTitle;
            public FSharpOption<bool> useRealDuplo;
        }
    }
}
