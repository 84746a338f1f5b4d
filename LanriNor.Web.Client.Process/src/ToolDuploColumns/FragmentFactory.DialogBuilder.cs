/*
 * Builds a MudDialog fragment for a job: a title with the order number and a close button, a
 * detail panel, and a row of action fragments. JobDetailDialogBuilder holds the form, the detail
 * value, callbacks and services, set once by its constructor; its Invoke writes the dialog into a
 * RenderTreeBuilder starting at a given sequence number and returns the next free one. The title
 * and the actions are bound to the form's OrderNo and Id values, so they re-render when those
 * fields change. JobDetailDialogFactory keeps the dialog options and, as an F# function, maps the
 * hook, store, API and components to a Task of the fragment.
 */
namespace ToolDuploColumns;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using static Fun.Blazor.Utils.Internal;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;
using LanriNor.Share;
using LanriNor.Share.Process;
using LanriNor.Client.Share;
using LanriNor.Client.Process.Job;
using LanriNor.Client.Components;

internal static partial class FragmentFactory
{
    internal sealed class JobDetailDialogBuilder
    {
        /// <summary>
        /// Every field here is assigned only by the constructor and read by Invoke.
        /// </summary>
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;
        public IComponentHook hook;
        public IShareStore store;
        public ProcessApi processApi;
        public Fun.Blazor.I18n.I18n i18n;
        /// <summary>
        /// Gates both the edit and the change actions in Invoke, and is also handed to
        /// EditActionsBinder.
        /// </summary>
        public bool allowEdit;
        public IJSRuntime js;
        public ChangeableValue<LoadingState<JobDetail>> jobDetail;
        public AdaptiveForm<JobCuo, string> jobForm;
        public FSharpFunc<Unit, Task<Unit>> delete;
        public NodeRenderFragment controller;
        public NodeRenderFragment formDetail;

        public JobDetailDialogBuilder(
            FSharpFunc<Unit, Unit> onClose,
            FSharpOption<FSharpFunc<Unit, Unit>> onChanged,
            IComponentHook hook,
            IShareStore store,
            ProcessApi processApi,
            Fun.Blazor.I18n.I18n i18n,
            bool allowEdit,
            IJSRuntime js,
            ChangeableValue<LoadingState<JobDetail>> jobDetail,
            AdaptiveForm<JobCuo, string> jobForm,
            FSharpFunc<Unit, Task<Unit>> delete,
            NodeRenderFragment controller,
            NodeRenderFragment formDetail)
        {
            this.onClose = onClose;
            this.onChanged = onChanged;
            this.hook = hook;
            this.store = store;
            this.processApi = processApi;
            this.i18n = i18n;
            this.allowEdit = allowEdit;
            this.js = js;
            this.jobDetail = jobDetail;
            this.jobForm = jobForm;
            this.delete = delete;
            this.controller = controller;
            this.formDetail = formDetail;
        }

        /// <summary>
        /// The dialog is opened at index and its attributes are written from index + 1, which
        /// yields the sequence number for DialogActions. For example, with index 0, if the
        /// attribute fragment returns 5, DialogActions takes 5 and the method returns 6.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudDialog>(index);

            // Rebuilt whenever the form's OrderNo field changes, so the title follows edits to the
            // order number.
            NodeRenderFragment jobName = DslAdaptive.adapt.Run(
                AValModule.bind<string, NodeRenderFragment>(
                    JobNameBinder.Instance,
                    jobForm.UseFieldValue<string>(x => x.OrderNo)));
            // The close button wraps the job name, and the result becomes the title attribute,
            // which is then combined with the detail panel into the dialog's attributes.
            var closeButton = new NodeRenderFragment(new CloseButtonRenderer(onClose, jobName).Invoke);
            var titleWrapper = AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(
                new AttrRenderFragment(new FragmentAttributeWrapper(closeButton).Invoke));
            var titleAttrs = new AttrRenderFragment(new AttributeRenderer(titleWrapper.Item).Invoke);
            var panel = new NodeRenderFragment(new JobDetailPanelBuilder(jobDetail, formDetail).Invoke);
            var dialogAttrs = new AttrRenderFragment(new AttributeCombiner(titleAttrs, panel).Invoke);

            // The order of the actions is the id label, the controller, a spacer, and then the
            // edit and change actions, which are added only when allowEdit is true.
            var actions = new List<NodeRenderFragment>();
            actions.Add(DslAdaptive.adapt.Run(
                AValModule.bind<int, NodeRenderFragment>(
                    new LocalizedIdBinder(i18n, jobForm),
                    jobForm.UseFieldValue<int>(x => x.Id))));
            actions.Add(controller);
            actions.Add(BasicControls.spaceH5);
            if (allowEdit)
            {
                var adaptive = DslAdaptive.adapt;
                // The rights check runs once per Invoke and is not adaptive, so a change in rights
                // shows only on the next render.
                bool canEdit = Stores.HasRights(store, new[] { SystemRight.橇裝件表_修改 });
                actions.Add(adaptive.Run(
                    AValModule.bind<int, NodeRenderFragment>(
                        new EditActionsBinder(allowEdit, delete, canEdit),
                        jobForm.UseFieldValue<int>(x => x.Id))));
                actions.Add(DslAdaptive.adapt.Run(
                    AValModule.bind<int, NodeRenderFragment>(
                        new ChangedActionsBinder(onChanged, hook, processApi, i18n, js, jobDetail, jobForm),
                        jobForm.UseFieldValue<int>(x => x.Id))));
            }
            var content = new NodeRenderFragment(new ActionsRenderer(actions).Invoke);

            // This must run before DialogActions is added, because its returned sequence number is
            // the one that attribute uses.
            int next = dialogAttrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(
                next,
                "DialogActions",
                new RenderFragment(new DialogActionsRenderer(content, FSharpOption<IComponent>.Some(comp)).Invoke));
            // Pairs with the OpenComponent above; without it the render tree would be left
            // unbalanced.
            builder.CloseComponent();
            // next has been used by DialogActions, so the next free number is next + 1.
            return next + 1;
        }
    }

    internal sealed partial class JobDetailDialogFactory
        : FSharpFunc<Tuple<IComponentHook, IShareStore, ProcessApi, IToolComponent, ISystemComponent>, Task<NodeRenderFragment>>
    {
        /// <summary>
        /// These options are stored by the constructor for use when the factory is applied to its
        /// tuple argument.
        /// </summary>
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpOption<int> jobId;
        public FSharpOption<bool> allowEdit;
        public FSharpOption<int> locationId;
        public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;

        internal JobDetailDialogFactory(
            FSharpFunc<Unit, Unit> onClose,
            FSharpOption<int> jobId,
            FSharpOption<bool> allowEdit,
            FSharpOption<int> locationId,
            FSharpOption<FSharpFunc<Unit, Unit>> onChanged)
        {
            this.onClose = onClose;
            this.jobId = jobId;
            this.allowEdit = allowEdit;
            this.locationId = locationId;
            this.onChanged = onChanged;
        }
    }
}
