/*
 * Builds the reactive add or save button for a job form, plus nested adaptive bindings that pick
 * what to render from form values. Each binder is an F# function object passed to AValModule.bind.
 * When the watched form value changes, its Invoke runs again with the new value and returns a
 * fresh adaptive fragment. The button chain goes job id, then the has-changes flag, then the
 * validation errors, and ends in a MudButton. Render pieces share one RenderTreeBuilder, and each
 * writes from the sequence number it is given and returns the next free one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using I18n = Fun.Blazor.I18n.I18n;

namespace ToolDuploColumns
{
    internal static partial class FragmentFactory
    {
        internal sealed partial class JobFormFragmentFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Runs each time the bound location id changes and rebinds on the form's Status field,
            /// so the inner fragment is rebuilt when either the location or the status changes.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int locationId)
            {
                return AValModule.bind<int, NodeRenderFragment>(
                    new JobLocationFragmentFactory(i18n, jobId, locationId),
                    jobForm.UseFieldValue<int>(x => x.Status));
            }
        }

        /// <summary>
        /// Outer step of the location chain, holding the same i18n and form that every inner step
        /// receives.
        /// </summary>
        internal sealed class LocalizedIdBinder : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            public I18n i18n;
            public AdaptiveForm<JobCuo, string> jobForm;

            internal LocalizedIdBinder(I18n i18n, AdaptiveForm<JobCuo, string> jobForm)
            {
                this.i18n = i18n;
                this.jobForm = jobForm;
            }

            /// <summary>
            /// Binds on MlocationId with the job id captured. The resulting chain is job id, then
            /// location id, then status, then the fragment built by JobLocationFragmentFactory.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int jobId)
            {
                return AValModule.bind<int, NodeRenderFragment>(
                    new JobFormFragmentFactory(i18n, jobForm, jobId),
                    jobForm.UseFieldValue<int>(x => x.MlocationId));
            }
        }

        internal static class PassThroughFragment2
        {
            /// <summary>
            /// Adds nothing to the builder and hands the sequence number back unchanged.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class EditActionsBinder : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            public bool allowEdit;
            public FSharpFunc<Unit, Task<Unit>> delete;
            public bool hasRight;

            /// <summary>
            /// Stores the edit flag, the delete callback and the rights flag as given.
            /// </summary>
            internal EditActionsBinder(bool allowEdit, FSharpFunc<Unit, Task<Unit>> delete, bool hasRight)
            {
                this.allowEdit = allowEdit;
                this.delete = delete;
                this.hasRight = hasRight;
            }
        }

        /// <summary>
        /// Attribute fragment for the button's look. It takes three consecutive sequence numbers.
        /// </summary>
        internal sealed class ButtonStyleFragment
        {
            public bool disabled;

            public ButtonStyleFragment(bool disabled)
            {
                this.disabled = disabled;
            }

            /// <summary>
            /// Writes Color, Variant and Disabled at index, index+1 and index+2 and returns
            /// index+3. Starting from 1, it uses 1 to 3 and returns 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", Color.Primary);
                builder.AddAttribute(index + 1, "Variant", Variant.Filled);
                builder.AddAttribute(index + 2, "Disabled", disabled);
                return index + 3;
            }
        }

        /// <summary>
        /// Carries the captured form state from render time to click time.
        /// </summary>
        internal sealed class SaveClickHandler
        {
            public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;
            public IComponentHook hook;
            public ProcessApi processApi;
            public IJSRuntime js;
            public ChangeableValue<LoadingState<LanriNor.Client.Process.Job.JobDetail>> jobDetail;
            public AdaptiveForm<JobCuo, string> jobForm;

            public SaveClickHandler(FSharpOption<FSharpFunc<Unit, Unit>> onChanged, IComponentHook hook, ProcessApi processApi, IJSRuntime js, ChangeableValue<LoadingState<LanriNor.Client.Process.Job.JobDetail>> jobDetail, AdaptiveForm<JobCuo, string> jobForm)
            {
                this.onChanged = onChanged;
                this.hook = hook;
                this.processApi = processApi;
                this.js = js;
                this.jobDetail = jobDetail;
                this.jobForm = jobForm;
            }

            /// <summary>
            /// Ignores the mouse event arguments and forwards the captured values to
            /// FragmentFactory.ekc, with null as the last argument.
            /// </summary>
            internal Task Invoke(MouseEventArgs args)
            {
                return FragmentFactory.ekc(onChanged, hook, processApi, js, jobDetail, jobForm, null);
            }
        }

        /// <summary>
        /// Wraps another attribute fragment and appends an OnClick attribute after it. The wrapped
        /// attributes are emitted first.
        /// </summary>
        internal sealed class ClickableAttributes
        {
            public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;
            public IComponentHook hook;
            public ProcessApi processApi;
            public IJSRuntime js;
            public ChangeableValue<LoadingState<LanriNor.Client.Process.Job.JobDetail>> jobDetail;
            public AdaptiveForm<JobCuo, string> jobForm;
            public AttrRenderFragment render;

            public ClickableAttributes(FSharpOption<FSharpFunc<Unit, Unit>> onChanged, IComponentHook hook, ProcessApi processApi, IJSRuntime js, ChangeableValue<LoadingState<LanriNor.Client.Process.Job.JobDetail>> jobDetail, AdaptiveForm<JobCuo, string> jobForm, AttrRenderFragment render)
            {
                this.onChanged = onChanged;
                this.hook = hook;
                this.processApi = processApi;
                this.js = js;
                this.jobDetail = jobDetail;
                this.jobForm = jobForm;
                this.render = render;
            }

            /// <summary>
            /// Runs the wrapped fragment first so that OnClick takes the first sequence number
            /// after it. Continuing the example, style ends at 4, OnClick uses 4 and the method
            /// returns 5. A new SaveClickHandler is created on every render.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                var handler = new SaveClickHandler(onChanged, hook, processApi, js, jobDetail, jobForm);
                // Creating the callback with comp as the receiver lets Blazor re-render that
                // component after the returned Task completes.
                builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(handler.Invoke)));
                return next + 1;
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
            /// Writes the text as a single content frame and uses one sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to the plain RenderFragment delegate that Blazor expects for
        /// ChildContent.
        /// </summary>
        internal sealed class ComponentBody
        {
            public NodeRenderFragment fragment;
            public IComponent comp;

            public ComponentBody(NodeRenderFragment fragment, IComponent comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Child content has its own sequence space, so numbering restarts at 0 here instead of
            /// continuing from the parent's index.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(comp, tb, 0);
            }
        }

        internal sealed class MudButtonFragment
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment content;

            public MudButtonFragment(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            /// <summary>
            /// Opens the component at index and gives its attributes the numbers from index+1
            /// onward. ChildContent takes the number the attributes return, and the method returns
            /// one past that. Starting at 0, the component is at 0, style uses 1 to 3, OnClick uses
            /// 4, ChildContent uses 5, and the method returns 6.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentBody(content, comp).Invoke));
                // The component must be closed after ChildContent so that every attribute belongs
                // to this MudButton.
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Last step of the button chain. It receives the current validation errors, with the job
        /// id and has-changes flag already fixed.
        /// </summary>
        internal sealed class ErrorsToFragment : FSharpFunc<FSharpList<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;
            public IComponentHook hook;
            public ProcessApi processApi;
            public I18n i18n;
            public IJSRuntime js;
            public ChangeableValue<LoadingState<LanriNor.Client.Process.Job.JobDetail>> jobDetail;
            public AdaptiveForm<JobCuo, string> jobForm;
            public int jobId;
            public bool hasChanges;

            internal ErrorsToFragment(FSharpOption<FSharpFunc<Unit, Unit>> onChanged, IComponentHook hook, ProcessApi processApi, I18n i18n, IJSRuntime js, ChangeableValue<LoadingState<LanriNor.Client.Process.Job.JobDetail>> jobDetail, AdaptiveForm<JobCuo, string> jobForm, int jobId, bool hasChanges)
            {
                this.onChanged = onChanged;
                this.hook = hook;
                this.processApi = processApi;
                this.i18n = i18n;
                this.js = js;
                this.jobDetail = jobDetail;
                this.jobForm = jobForm;
                this.jobId = jobId;
                this.hasChanges = hasChanges;
            }

            /// <summary>
            /// Returns a constant fragment. Any update comes from the outer binds calling Invoke
            /// again when the errors, the change flag or the job id change.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<string> errors)
            {
                // The button is disabled when nothing has changed or any error exists. For
                // example, hasChanges true with no errors enables it, while hasChanges true with
                // one error disables it.
                bool disabled = !hasChanges || errors.Length > 0;
                var style = new AttrRenderFragment(new ButtonStyleFragment(disabled).Invoke);
                var attributes = new AttrRenderFragment(new ClickableAttributes(onChanged, hook, processApi, js, jobDetail, jobForm, style).Invoke);
                // A job id of 0 picks the add label. Any other id picks the save label.
                string key = jobId == 0 ? "Common.BtnAdd" : "Common.BtnSave";
                // The label is translated once per Invoke, so it is refreshed only when the
                // bindings above re-run.
                var content = new NodeRenderFragment(new TextContent(i18n.tran(key, Array.Empty<object>())).Invoke);
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new MudButtonFragment(attributes, content).Invoke));
            }
        }

        /// <summary>
        /// Middle step of the button chain. It receives the form's has-changes flag and passes it
        /// on with the job id.
        /// </summary>
        internal sealed class HasChangesBinding : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;
            public IComponentHook hook;
            public ProcessApi processApi;
            public I18n i18n;
            public IJSRuntime js;
            public ChangeableValue<LoadingState<LanriNor.Client.Process.Job.JobDetail>> jobDetail;
            public AdaptiveForm<JobCuo, string> jobForm;
            public int jobId;

            internal HasChangesBinding(FSharpOption<FSharpFunc<Unit, Unit>> onChanged, IComponentHook hook, ProcessApi processApi, I18n i18n, IJSRuntime js, ChangeableValue<LoadingState<LanriNor.Client.Process.Job.JobDetail>> jobDetail, AdaptiveForm<JobCuo, string> jobForm, int jobId)
            {
                this.onChanged = onChanged;
                this.hook = hook;
                this.processApi = processApi;
                this.i18n = i18n;
                this.js = js;
                this.jobDetail = jobDetail;
                this.jobForm = jobForm;
                this.jobId = jobId;
            }

            /// <summary>
            /// Binds on the form's error list, so the button is rebuilt when the errors change as
            /// well as when the flag changes.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
            {
                return AValModule.bind<FSharpList<string>, NodeRenderFragment>(
                    new ErrorsToFragment(onChanged, hook, processApi, i18n, js, jobDetail, jobForm, jobId, hasChanges),
                    jobForm.UseErrors());
            }
        }

        /// <summary>
        /// Entry of the button chain. The caller binds it to a job id, and it passes all captured
        /// services down unchanged.
        /// </summary>
        internal sealed class ChangedActionsBinder : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;
            public IComponentHook hook;
            public ProcessApi processApi;
            public I18n i18n;
            public IJSRuntime js;
            public ChangeableValue<LoadingState<LanriNor.Client.Process.Job.JobDetail>> jobDetail;
            public AdaptiveForm<JobCuo, string> jobForm;

            internal ChangedActionsBinder(FSharpOption<FSharpFunc<Unit, Unit>> onChanged, IComponentHook hook, ProcessApi processApi, I18n i18n, IJSRuntime js, ChangeableValue<LoadingState<LanriNor.Client.Process.Job.JobDetail>> jobDetail, AdaptiveForm<JobCuo, string> jobForm)
            {
                this.onChanged = onChanged;
                this.hook = hook;
                this.processApi = processApi;
                this.i18n = i18n;
                this.js = js;
                this.jobDetail = jobDetail;
                this.jobForm = jobForm;
            }

            /// <summary>
            /// Binds on UseHasChanges with the job id fixed. The job id decides the label, and the
            /// flag and errors decide whether the button is enabled.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int jobId)
            {
                return AValModule.bind<bool, NodeRenderFragment>(
                    new HasChangesBinding(onChanged, hook, processApi, i18n, js, jobDetail, jobForm, jobId),
                    jobForm.UseHasChanges());
            }
        }

        internal sealed partial class ActionsRenderer
        {
            /// <summary>
            /// Sequence of fragments held as given by the constructor.
            /// </summary>
            public IEnumerable<NodeRenderFragment> fragments;

            public ActionsRenderer(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Renders a single fragment as a RenderFragment. The component to render against is
        /// optional.
        /// </summary>
        internal sealed class DialogActionsRenderer
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public DialogActionsRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // When no component is supplied, DefaultArg passes null as the component, and the
                // fragment starts at sequence number 0.
                fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }
    }
}
