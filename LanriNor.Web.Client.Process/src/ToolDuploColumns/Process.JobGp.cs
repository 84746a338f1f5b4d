/*
 * Renders a job-step button group through a dependency-injection component. StepDIComponent opens
 * a DIComponent over a tuple of hook, ProcessApi, dialog service and system component, and passes
 * a StepRenderer as its RenderFn. StepRenderer receives that tuple, resolves the translator,
 * access right, defaults, label and colour, and returns a ButtonGroupFragment. Each StepRenderer
 * call creates its own loading flag, which the step actions and the loader fragment share.
 */
namespace ToolDuploColumns
{
    using System;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using FSharp.Data.Adaptive;
    using Fun.Blazor;
    using Fun.Blazor.I18n;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.FSharp.Core;
    using MudBlazor;
    using LanriNor.Client.Components;

    internal static partial class StepButtonBuilders
    {
        /// <summary>
        /// Render function for the DIComponent; it turns the injected services into a ready
        /// NodeRenderFragment.
        /// </summary>
        [Serializable]
        internal sealed class StepRenderer : FSharpFunc<Tuple<IComponentHook, ProcessApi, IDialogService, ISystemComponent>, Task<NodeRenderFragment>>
        {
            public int jobId;

            public int currentStep;

            public FSharpOption<LanriNor.Share.Process.JTNrEnum> jobType;

            public FSharpOption<int> jobMLocationId;

            public FSharpOption<string> btnId;

            public FSharpOption<bool> disabled;

            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

            public FSharpOption<Size> size;

            public FSharpOption<Variant> variant;

            [DebuggerNonUserCode]
            internal StepRenderer(int jobId, int currentStep, FSharpOption<LanriNor.Share.Process.JTNrEnum> jobType, FSharpOption<int> jobMLocationId, FSharpOption<string> btnId, FSharpOption<bool> disabled, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, FSharpOption<Size> size, FSharpOption<Variant> variant)
            {
                this.jobId = jobId;
                this.currentStep = currentStep;
                this.jobType = jobType;
                this.jobMLocationId = jobMLocationId;
                this.btnId = btnId;
                this.disabled = disabled;
                this.onFinished = onFinished;
                this.size = size;
                this.variant = variant;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, ProcessApi, IDialogService, ISystemComponent> x)
            {
                // The tuple is unpacked in its fixed order: hook, ProcessApi, dialog service,
                // system component.
                IComponentHook hook = x.Item1;
                ProcessApi processApi = x.Item2;
                IDialogService dialog = x.Item3;
                ISystemComponent sysComp = x.Item4;

                // The translator is read from the share store reached through the hook.
                I18n i18n = global::LanriNor.Client.Share.ShareStore.GetI18n(global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                bool hasRight = LanriNor.Client.Process.Job.Hooks.CheckJobRight(hook, this.currentStep);
                // The button is disabled when the caller asks for it or the user lacks the right
                // for this step; with disabled None and no right, isDisabled is true.
                bool isDisabled = Operators.DefaultArg<bool>(this.disabled, false) || !hasRight;
                // A fresh flag is made per call and starts false; gotoNext, the dialog callbacks
                // and the loader all share this one instance.
                ChangeableValue<bool> isLoading = new ChangeableValue<bool>(false);
                // When the caller gives none, size defaults to Medium and variant to Filled.
                Size btnSize = Operators.DefaultArg<Size>(this.size, Size.Medium);
                Variant btnVariant = Operators.DefaultArg<Variant>(this.variant, Variant.Filled);
                FSharpFunc<Unit, Task<Unit>> gotoNext = new RunStepClosure(this.jobId, this.currentStep, this.onFinished, processApi, isLoading);

                string stepBtnTxt;
                // Without a job type the label is the fixed "---".
                if (this.jobType != null)
                {
                    stepBtnTxt = LanriNor.Client.Process.Job.Utils.tranToDoStep(this.jobType.Value, new Translator(i18n), this.currentStep);
                }
                else
                {
                    stepBtnTxt = "---";
                }

                // Binding isLoading makes the loader re-render whenever the flag changes.
                NodeRenderFragment loader = DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(BoolToFragmentMapper.Instance, (IAdaptiveValue<bool>)isLoading));

                Color btnColor;
                // Colour bands by step: up to 20 is Info, 21 to 49 Success, 50 to 79 Primary, 80
                // and above Error; for example, step 40 is Success and step 70 is Primary.
                if (this.currentStep <= 20)
                    btnColor = Color.Info;
                else if (this.currentStep < 50)
                    btnColor = Color.Success;
                else if (this.currentStep < 80)
                    btnColor = Color.Primary;
                else
                    btnColor = Color.Error;

                // The result is already complete, so it is wrapped in a finished task.
                return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new ButtonGroupFragment(this.jobId, this.currentStep, this.jobMLocationId, this.btnId, this.onFinished, hook, processApi, dialog, sysComp, i18n, isDisabled, isLoading, btnSize, btnVariant, gotoNext, stepBtnTxt, loader, btnColor).Invoke));
            }
        }

        /// <summary>
        /// Node fragment that hosts StepRenderer inside a DIComponent.
        /// </summary>
        [Serializable]
        internal sealed class StepDIComponent
        {
            public int jobId;

            public int currentStep;

            public FSharpOption<LanriNor.Share.Process.JTNrEnum> jobType;

            public FSharpOption<int> jobMLocationId;

            public FSharpOption<string> btnId;

            public FSharpOption<bool> disabled;

            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

            public FSharpOption<Size> size;

            public FSharpOption<Variant> variant;

            public StepDIComponent(int jobId, int currentStep, FSharpOption<LanriNor.Share.Process.JTNrEnum> jobType, FSharpOption<int> jobMLocationId, FSharpOption<string> btnId, FSharpOption<bool> disabled, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, FSharpOption<Size> size, FSharpOption<Variant> variant)
            {
                this.jobId = jobId;
                this.currentStep = currentStep;
                this.jobType = jobType;
                this.jobMLocationId = jobMLocationId;
                this.btnId = btnId;
                this.disabled = disabled;
                this.onFinished = onFinished;
                this.size = size;
                this.variant = variant;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, ProcessApi, IDialogService, ISystemComponent>>>(index);
                // A new Guid is drawn on each render, so the key differs every time and Blazor
                // replaces the DIComponent instead of updating it.
                string key = "DIComponent-" + Guid.NewGuid().ToString();
                AttrRenderFragment keyFragment = new AttrRenderFragment(new KeyFragment(key).Invoke);
                int next = keyFragment.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "RenderFn", (object)new StepRenderer(this.jobId, this.currentStep, this.jobType, this.jobMLocationId, this.btnId, this.disabled, this.onFinished, this.size, this.variant));
                builder.AddAttribute(next + 1, "IsStatic", (object)false);
                builder.CloseComponent();
                // The key takes no sequence number, so RenderFn sits at index + 1 and IsStatic at
                // index + 2, and index + 3 is returned.
                return next + 2;
            }
        }
    }
}
