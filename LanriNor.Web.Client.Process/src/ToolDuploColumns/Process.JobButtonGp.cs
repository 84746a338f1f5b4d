/*
 * Builds the Blazor render tree for one job-step button group in MudBlazor, using small closure
 * classes that carry captured values and expose Invoke in Fun.Blazor's (component, builder,
 * sequence) fragment shape. ButtonGroupFragment is the entry point. For steps 30, 40, 50 and 70
 * with a location id it takes the button from the ToolPlanner, ToolSetup, ToolMachineSetup or
 * ToolOffloader DialogBtn. Otherwise it assembles a MudButton by nesting attribute fragments
 * inside one another. Each attribute fragment runs its inner fragment first and writes its own
 * attribute at the sequence number that comes back, so one ascending counter threads through the
 * whole chain. A loader fragment always follows the button, and step actions share the isLoading
 * flag and delegate their work to ekz.
 */
namespace ToolDuploColumns
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using FSharp.Data.Adaptive;
    using Fun.Blazor;
    using Fun.Blazor.I18n;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.FSharp.Core;
    using MudBlazor;
    using LanriNor.Client.Components;

    internal static partial class StepButtonBuilders
    {
        /// <summary>
        /// Attribute-shaped fragment that only attaches a key to the component frame currently open
        /// in the builder.
        /// </summary>
        [Serializable]
        internal sealed class KeyFragment
        {
            public string Key;

            public KeyFragment(string key)
            {
                this.Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // SetKey consumes no sequence number, so the index comes back unchanged; in
                // StepDIComponent an incoming i + 1 is returned as i + 1 and RenderFn takes that
                // slot.
                builder.SetKey(this.Key);
                return index;
            }
        }

        /// <summary>
        /// Closure that raises the shared loading flag; F# unit is represented by null, hence the
        /// null return.
        /// </summary>
        [Serializable]
        internal sealed class StartLoadingAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isLoading;

            [DebuggerNonUserCode]
            internal StartLoadingAction(ChangeableValue<bool> isLoading)
            {
                this.isLoading = isLoading;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                this.isLoading.Value = true;
                return null;
            }
        }

        /// <summary>
        /// Counterpart of StartLoadingAction that clears the same ChangeableValue&lt;bool&gt;, the
        /// flag the loader in StepRenderer is bound to.
        /// </summary>
        [Serializable]
        internal sealed class StopLoadingAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> isLoading;

            [DebuggerNonUserCode]
            internal StopLoadingAction(ChangeableValue<bool> isLoading)
            {
                this.isLoading = isLoading;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                this.isLoading.Value = false;
                return null;
            }
        }

        /// <summary>
        /// Awaitable step action; StepRenderer builds one per render and hands it to
        /// ButtonGroupFragment as gotoNext.
        /// </summary>
        [Serializable]
        internal sealed class RunStepClosure : FSharpFunc<Unit, Task<Unit>>
        {
            public int jobId;

            public int currentStep;

            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

            public ProcessApi processApi;

            public ChangeableValue<bool> isLoading;

            [DebuggerNonUserCode]
            internal RunStepClosure(int jobId, int currentStep, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, ProcessApi processApi, ChangeableValue<bool> isLoading)
            {
                this.jobId = jobId;
                this.currentStep = currentStep;
                this.onFinished = onFinished;
                this.processApi = processApi;
                this.isLoading = isLoading;
            }

            public override Task<Unit> Invoke(Unit unitVar0)
            {
                // Forwards every captured value plus the unit argument to ekz and returns its task
                // unchanged, so callers can await the step.
                return ekz(this.onFinished, this.jobId, this.currentStep, this.processApi, this.isLoading, unitVar0);
            }
        }

        /// <summary>
        /// Adapts I18n.tran to an F# string-to-string function, so tranToDoStep can translate keys
        /// through it.
        /// </summary>
        [Serializable]
        internal sealed class Translator : FSharpFunc<string, string>
        {
            public I18n i18n;

            [DebuggerNonUserCode]
            internal Translator(I18n i18n)
            {
                this.i18n = i18n;
            }

            public override string Invoke(string key)
            {
                // Keys are translated with no format arguments.
                return this.i18n.tran(key, Array.Empty<object>());
            }
        }

        /// <summary>
        /// Fragment that writes nothing and leaves the sequence number untouched.
        /// </summary>
        [Serializable]
        internal static class IdentityFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        [Serializable]
        internal sealed partial class BoolToFragmentMapper : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            [DebuggerNonUserCode]
            internal BoolToFragmentMapper()
            {
            }

            /// <summary>
            /// The mapper holds no state, so one shared instance serves every binding of isLoading
            /// in StepRenderer.
            /// </summary>
            internal static readonly BoolToFragmentMapper Instance = new BoolToFragmentMapper();
        }

        /// <summary>
        /// Predicate that accepts a path ending in Net-Calc then Net-List.mrt, with either a
        /// backslash or a forward slash between them.
        /// </summary>
        [Serializable]
        internal sealed class IsNetListPathCheck : FSharpFunc<string, bool>
        {
            [DebuggerNonUserCode]
            internal IsNetListPathCheck()
            {
            }

            public override bool Invoke(string x)
            {
                // Both checks ignore case, so "C:\data\net-calc\NET-LIST.MRT" matches here and
                // "/data/Net-Calc/Net-List.mrt" matches below; a null path throws on EndsWith.
                if (x.EndsWith("Net-Calc\\Net-List.mrt", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                return x.EndsWith("Net-Calc/Net-List.mrt", StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>
            /// The check holds no state, so a single shared instance is kept.
            /// </summary>
            internal static readonly IsNetListPathCheck Instance = new IsNetListPathCheck();
        }

        [Serializable]
        internal sealed partial class ShowDialogStep : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// Captures what the step-30 planner dialog callback needs, including the hook, dialog
            /// service, system component and I18n that the other step callbacks do not carry.
            /// </summary>
            public int jobId;

            public int currentStep;

            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

            public IComponentHook hook;

            public ProcessApi processApi;

            public IDialogService dialog;

            public ISystemComponent sysComp;

            public I18n i18n;

            public ChangeableValue<bool> isLoading;

            [DebuggerNonUserCode]
            internal ShowDialogStep(int jobId, int currentStep, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, IComponentHook hook, ProcessApi processApi, IDialogService dialog, ISystemComponent sysComp, I18n i18n, ChangeableValue<bool> isLoading)
            {
                this.jobId = jobId;
                this.currentStep = currentStep;
                this.onFinished = onFinished;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.sysComp = sysComp;
                this.i18n = i18n;
                this.isLoading = isLoading;
            }
        }

        /// <summary>
        /// Callback handed to ToolSetup.DialogBtn for step 40; the next two classes have the same
        /// fields and body and serve steps 50 and 70.
        /// </summary>
        [Serializable]
        internal sealed class RunToolSetupStep : FSharpFunc<Unit, Unit>
        {
            public int jobId;

            public int currentStep;

            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

            public ProcessApi processApi;

            public ChangeableValue<bool> isLoading;

            [DebuggerNonUserCode]
            internal RunToolSetupStep(int jobId, int currentStep, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, ProcessApi processApi, ChangeableValue<bool> isLoading)
            {
                this.jobId = jobId;
                this.currentStep = currentStep;
                this.onFinished = onFinished;
                this.processApi = processApi;
                this.isLoading = isLoading;
            }

            public override Unit Invoke(Unit _arg2)
            {
                // The task from ekz is not awaited, so Invoke returns unit while the step work may
                // still be running.
                Task<Unit> task = ekz(this.onFinished, this.jobId, this.currentStep, this.processApi, this.isLoading, null);
                return null;
            }
        }

        /// <summary>
        /// Step-50 callback for ToolMachineSetup.DialogBtn, with the same capture set and
        /// delegation as RunToolSetupStep.
        /// </summary>
        [Serializable]
        internal sealed class RunToolMachineSetupStep : FSharpFunc<Unit, Unit>
        {
            public int jobId;

            public int currentStep;

            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

            public ProcessApi processApi;

            public ChangeableValue<bool> isLoading;

            [DebuggerNonUserCode]
            internal RunToolMachineSetupStep(int jobId, int currentStep, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, ProcessApi processApi, ChangeableValue<bool> isLoading)
            {
                this.jobId = jobId;
                this.currentStep = currentStep;
                this.onFinished = onFinished;
                this.processApi = processApi;
                this.isLoading = isLoading;
            }

            public override Unit Invoke(Unit _arg3)
            {
                // As in RunToolSetupStep, the task is started and not awaited.
                Task<Unit> task = ekz(this.onFinished, this.jobId, this.currentStep, this.processApi, this.isLoading, null);
                return null;
            }
        }

        /// <summary>
        /// Step-70 callback for ToolOffloader.DialogBtn.
        /// </summary>
        [Serializable]
        internal sealed class RunToolOffloaderStep : FSharpFunc<Unit, Unit>
        {
            public int jobId;

            public int currentStep;

            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

            public ProcessApi processApi;

            public ChangeableValue<bool> isLoading;

            [DebuggerNonUserCode]
            internal RunToolOffloaderStep(int jobId, int currentStep, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, ProcessApi processApi, ChangeableValue<bool> isLoading)
            {
                this.jobId = jobId;
                this.currentStep = currentStep;
                this.onFinished = onFinished;
                this.processApi = processApi;
                this.isLoading = isLoading;
            }

            public override Unit Invoke(Unit _arg4)
            {
                // Same unawaited call to ekz as the other dialog callbacks.
                Task<Unit> task = ekz(this.onFinished, this.jobId, this.currentStep, this.processApi, this.isLoading, null);
                return null;
            }
        }

        /// <summary>
        /// Innermost link of the MudButton attribute chain; it writes the id attribute at the index
        /// it is given.
        /// </summary>
        [Serializable]
        internal sealed class IdAttrFragment
        {
            public string IdValue;

            public IdAttrFragment(string v)
            {
                this.IdValue = v;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "id", (object)this.IdValue);
                // One sequence number is consumed, so the next link writes at index + 1.
                return index + 1;
            }
        }

        /// <summary>
        /// Wraps an inner attribute fragment and appends Disabled after it.
        /// </summary>
        [Serializable]
        internal sealed class DisabledAttrFragment
        {
            public bool Disabled;

            public AttrRenderFragment render;

            public DisabledAttrFragment(bool disabled, AttrRenderFragment render)
            {
                this.Disabled = disabled;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Running the inner fragment first keeps sequence numbers ascending: if it wrote
                // id at 5 and returned 6, Disabled goes at 6 and 7 is returned.
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Disabled", this.Disabled);
                return next + 1;
            }
        }

        /// <summary>
        /// Same wrapping pattern, for the button Color.
        /// </summary>
        [Serializable]
        internal sealed class ColorAttrFragment
        {
            public Color btnColor;

            public AttrRenderFragment render;

            public ColorAttrFragment(Color btnColor, AttrRenderFragment render)
            {
                this.btnColor = btnColor;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Color", (object)this.btnColor);
                return next + 1;
            }
        }

        /// <summary>
        /// Same wrapping pattern, for Size.
        /// </summary>
        [Serializable]
        internal sealed class SizeAttrFragment
        {
            public Size Size;

            public AttrRenderFragment render;

            public SizeAttrFragment(Size size, AttrRenderFragment render)
            {
                this.Size = size;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Size", (object)this.Size);
                return next + 1;
            }
        }

        /// <summary>
        /// Same wrapping pattern, for Variant.
        /// </summary>
        [Serializable]
        internal sealed class VariantAttrFragment
        {
            public Variant Variant;

            public AttrRenderFragment render;

            public VariantAttrFragment(Variant variant, AttrRenderFragment render)
            {
                this.Variant = variant;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Variant", (object)this.Variant);
                return next + 1;
            }
        }

        /// <summary>
        /// Click handler that opens the shared message box with translated warning, confirmation
        /// and button texts and passes gotoNext to it.
        /// </summary>
        [Serializable]
        internal sealed class WarningConfirmHandler
        {
            public IDialogService dialog;

            public I18n i18n;

            public FSharpFunc<Unit, Task<Unit>> gotoNext;

            public WarningConfirmHandler(IDialogService dialog, I18n i18n, FSharpFunc<Unit, Task<Unit>> gotoNext)
            {
                this.dialog = dialog;
                this.i18n = i18n;
                this.gotoNext = gotoNext;
            }

            internal void Invoke(MouseEventArgs _arg1)
            {
                // The last two options are passed as null, which is how F# represents None.
                LanriNor.Client.Share.Dialogs.ShowMessageBox(this.dialog, this.i18n.tran("Common.Msg.Warning", Array.Empty<object>()), this.i18n.tran("Common.Confirm", Array.Empty<object>()), this.i18n.tran("Common.BtnConfirm", Array.Empty<object>()), this.i18n.tran("Common.BtnCancel", Array.Empty<object>()), this.gotoNext, (FSharpOption<FSharpFunc<Unit, Unit>>)null, (FSharpOption<Severity>)null);
            }
        }

        /// <summary>
        /// Adds OnClick after the inner attribute chain.
        /// </summary>
        [Serializable]
        internal sealed class OnClickAttrFragment
        {
            public IDialogService dialog;

            public I18n i18n;

            public FSharpFunc<Unit, Task<Unit>> gotoNext;

            public AttrRenderFragment render;

            public OnClickAttrFragment(IDialogService dialog, I18n i18n, FSharpFunc<Unit, Task<Unit>> gotoNext, AttrRenderFragment render)
            {
                this.dialog = dialog;
                this.i18n = i18n;
                this.gotoNext = gotoNext;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = this.render.Invoke(comp, builder, index);
                // A new WarningConfirmHandler is built on every render. Because comp is the
                // callback receiver, Blazor dispatches the click through that component's event
                // handling.
                builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object)comp, new Action<MouseEventArgs>(new WarningConfirmHandler(this.dialog, this.i18n, this.gotoNext).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Outermost link of the plain-button chain; it adds StartIcon with the markup chosen in
        /// ButtonGroupFragment.
        /// </summary>
        [Serializable]
        internal sealed class StartIconAttrFragment
        {
            public AttrRenderFragment render;

            public string IconName;

            public StartIconAttrFragment(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.IconName = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "StartIcon", (object)this.IconName);
                return next + 1;
            }
        }

        /// <summary>
        /// Node fragment that writes the step label as the button's content.
        /// </summary>
        [Serializable]
        internal sealed class TextContentFragment
        {
            public string stepBtnTxt;

            public TextContentFragment(string stepBtnTxt)
            {
                this.stepBtnTxt = stepBtnTxt;
            }

            internal int Invoke(IComponent _arg19, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.stepBtnTxt);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a Fun.Blazor node fragment to the Blazor RenderFragment that ChildContent
        /// expects.
        /// </summary>
        [Serializable]
        internal sealed class ChildContentFragment
        {
            public NodeRenderFragment content;

            public IComponent comp;

            public ChildContentFragment(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // A RenderFragment gets its own frame sequence, so numbering restarts at 0; the
                // returned index is not needed.
                int next = this.content.Invoke(this.comp, tb, 0);
            }
        }

        /// <summary>
        /// Emits a MudButton in order: open the component, write the attribute chain, add
        /// ChildContent, close.
        /// </summary>
        [Serializable]
        internal sealed class MudButtonFragment
        {
            public AttrRenderFragment attrs;

            public NodeRenderFragment content;

            public MudButtonFragment(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                // Attributes start one past the component frame. With the full chain starting at i
                // + 1, id through StartIcon take i + 1 to i + 7, ChildContent goes at i + 8, and i
                // + 9 is returned.
                int next = this.attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentFragment(this.content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        [Serializable]
        internal sealed partial class GroupChildren
        {
            /// <summary>
            /// Holds the chosen button and the loader, which become the group's children.
            /// </summary>
            public IEnumerable<NodeRenderFragment> renders;

            public GroupChildren(IEnumerable<NodeRenderFragment> renders)
            {
                this.renders = renders;
            }
        }

        /// <summary>
        /// Like ChildContentFragment, but takes the component as an option; DefaultArg passes null
        /// when it is None, while ButtonGroupFragment always supplies Some.
        /// </summary>
        [Serializable]
        internal sealed class GroupContentFragment
        {
            public NodeRenderFragment fragment;

            public FSharpOption<IComponent> comp;

            public GroupContentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                int next = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, (IComponent)null), tb, 0);
            }
        }

        /// <summary>
        /// Entry fragment that renders a MudButtonGroup for one job step from values already
        /// resolved by StepRenderer.
        /// </summary>
        [Serializable]
        internal sealed class ButtonGroupFragment
        {
            public int jobId;

            public int currentStep;

            public FSharpOption<int> jobMLocationId;

            public FSharpOption<string> btnId;

            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

            public IComponentHook hook;

            public ProcessApi processApi;

            public IDialogService dialog;

            public ISystemComponent sysComp;

            public I18n i18n;

            /// <summary>
            /// Already combined with the job-right check in StepRenderer.
            /// </summary>
            public bool Disabled;

            public ChangeableValue<bool> isLoading;

            public Size Size;

            public Variant Variant;

            /// <summary>
            /// Awaitable step action; in this code it is reached only through the plain-button
            /// branch's click handler.
            /// </summary>
            public FSharpFunc<Unit, Task<Unit>> gotoNext;

            public string stepBtnTxt;

            /// <summary>
            /// Adaptive fragment bound to isLoading; it is always appended after the button.
            /// </summary>
            public NodeRenderFragment loader;

            public Color btnColor;

            public ButtonGroupFragment(int jobId, int currentStep, FSharpOption<int> jobMLocationId, FSharpOption<string> btnId, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, IComponentHook hook, ProcessApi processApi, IDialogService dialog, ISystemComponent sysComp, I18n i18n, bool disabled, ChangeableValue<bool> isLoading, Size size, Variant variant, FSharpFunc<Unit, Task<Unit>> gotoNext, string stepBtnTxt, NodeRenderFragment loader, Color btnColor)
            {
                this.jobId = jobId;
                this.currentStep = currentStep;
                this.jobMLocationId = jobMLocationId;
                this.btnId = btnId;
                this.onFinished = onFinished;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.sysComp = sysComp;
                this.i18n = i18n;
                this.Disabled = disabled;
                this.isLoading = isLoading;
                this.Size = size;
                this.Variant = variant;
                this.gotoNext = gotoNext;
                this.stepBtnTxt = stepBtnTxt;
                this.loader = loader;
                this.btnColor = btnColor;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButtonGroup>(index);
                // The group's own attributes are written after the children list is built, but
                // they still take index + 1 to index + 5, just after the opening frame.
                int attrIndex = index + 1;
                List<NodeRenderFragment> list = new List<NodeRenderFragment>();
                // The four dialog branches require a location id; without one, steps 30, 40, 50
                // and 70 fall through to the plain button.
                bool hasLocation = this.jobMLocationId != null;

                // Step 30 with a location uses the ToolPlanner dialog button with ShowDialogStep
                // as its callback. Text, variant, color, icon markup, size and disabled are passed
                // as Some, and the remaining options as None.
                if (this.currentStep == 30 && hasLocation)
                {
                    list.Add(LanriNor.Client.Process.ToolPlanner.DialogBtn(this.jobMLocationId.Value, this.jobId, FSharpOption<FSharpFunc<Unit, Unit>>.Some(new ShowDialogStep(this.jobId, this.currentStep, this.onFinished, this.hook, this.processApi, this.dialog, this.sysComp, this.i18n, this.isLoading)), null, FSharpOption<string>.Some(this.stepBtnTxt), FSharpOption<Variant>.Some(this.Variant), FSharpOption<Color>.Some(this.btnColor), FSharpOption<string>.Some("<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M19,3H5C3.9,3,3,3.9,3,5v14c0,1.1,0.9,2,2,2h14c1.1,0,2-0.9,2-2V5C21,3.9,20.1,3,19,3z M13.03,7.06L14.09,6l1.41,1.41 L16.91,6l1.06,1.06l-1.41,1.41l1.41,1.41l-1.06,1.06L15.5,9.54l-1.41,1.41l-1.06-1.06l1.41-1.41L13.03,7.06z M6.25,7.72h5v1.5h-5 V7.72z M11.5,16h-2v2H8v-2H6v-1.5h2v-2h1.5v2h2V16z M18,17.25h-5v-1.5h5V17.25z M18,14.75h-5v-1.5h5V14.75z\"/></g>"), FSharpOption<Size>.Some(this.Size), null, null, null, FSharpOption<bool>.Some(this.Disabled)));
                }
                else if (this.currentStep == 40 && hasLocation)
                {
                    // Step 40 uses the ToolSetup dialog button with RunToolSetupStep, with the
                    // same option layout as step 30.
                    list.Add(LanriNor.Client.Process.ToolSetup.DialogBtn(this.jobMLocationId.Value, this.jobId, FSharpOption<FSharpFunc<Unit, Unit>>.Some(new RunToolSetupStep(this.jobId, this.currentStep, this.onFinished, this.processApi, this.isLoading)), null, FSharpOption<string>.Some(this.stepBtnTxt), FSharpOption<Variant>.Some(this.Variant), FSharpOption<Color>.Some(this.btnColor), FSharpOption<string>.Some("<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><rect height=\"8.48\" transform=\"matrix(0.7071 -0.7071 0.7071 0.7071 -6.8717 17.6255)\" width=\"3\" x=\"16.34\" y=\"12.87\"/><path d=\"M17.5,10c1.93,0,3.5-1.57,3.5-3.5c0-0.58-0.16-1.12-0.41-1.6l-2.7,2.7L16.4,6.11l2.7-2.7C18.62,3.16,18.08,3,17.5,3 C15.57,3,14,4.57,14,6.5c0,0.41,0.08,0.8,0.21,1.16l-1.85,1.85l-1.78-1.78l0.71-0.71L9.88,5.61L12,3.49 c-1.17-1.17-3.07-1.17-4.24,0L4.22,7.03l1.41,1.41H2.81L2.1,9.15l3.54,3.54l0.71-0.71V9.15l1.41,1.41l0.71-0.71l1.78,1.78 l-7.41,7.41l2.12,2.12L16.34,9.79C16.7,9.92,17.09,10,17.5,10z\"/></g></g>"), FSharpOption<Size>.Some(this.Size), null, null, null, FSharpOption<bool>.Some(this.Disabled)));
                }
                else if (this.currentStep == 50 && hasLocation)
                {
                    // Step 50 uses the ToolMachineSetup dialog button with
                    // RunToolMachineSetupStep.
                    list.Add(LanriNor.Client.Process.ToolMachineSetup.DialogBtn(this.jobMLocationId.Value, this.jobId, FSharpOption<FSharpFunc<Unit, Unit>>.Some(new RunToolMachineSetupStep(this.jobId, this.currentStep, this.onFinished, this.processApi, this.isLoading)), null, FSharpOption<string>.Some(this.stepBtnTxt), FSharpOption<Variant>.Some(this.Variant), FSharpOption<Color>.Some(this.btnColor), FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M8 5v14l11-7z\"/>"), FSharpOption<Size>.Some(this.Size), null, null, null, FSharpOption<bool>.Some(this.Disabled)));
                }
                else if (this.currentStep == 70 && hasLocation)
                {
                    // Step 70 uses the ToolOffloader dialog button with RunToolOffloaderStep.
                    list.Add(LanriNor.Client.Process.ToolOffloader.DialogBtn(this.jobMLocationId.Value, this.jobId, FSharpOption<FSharpFunc<Unit, Unit>>.Some(new RunToolOffloaderStep(this.jobId, this.currentStep, this.onFinished, this.processApi, this.isLoading)), null, FSharpOption<string>.Some(this.stepBtnTxt), FSharpOption<Variant>.Some(this.Variant), FSharpOption<Color>.Some(this.btnColor), FSharpOption<string>.Some("<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19 15l-6 6-1.42-1.42L15.17 16H4V4h2v10h9.17l-3.59-3.58L13 9l6 6z\"/>"), FSharpOption<Size>.Some(this.Size), null, null, null, FSharpOption<bool>.Some(this.Disabled)));
                }
                else
                {
                    // Builds the attribute chain from the inside out. Each wrap runs its inner
                    // link first, so attributes are written as id, Disabled, Color, Size, Variant,
                    // OnClick, StartIcon; a missing btnId becomes an empty id.
                    AttrRenderFragment attrs = new AttrRenderFragment(new IdAttrFragment(Operators.DefaultArg<string>(this.btnId, string.Empty)).Invoke);
                    attrs = new AttrRenderFragment(new DisabledAttrFragment(this.Disabled, attrs).Invoke);
                    attrs = new AttrRenderFragment(new ColorAttrFragment(this.btnColor, attrs).Invoke);
                    attrs = new AttrRenderFragment(new SizeAttrFragment(this.Size, attrs).Invoke);
                    attrs = new AttrRenderFragment(new VariantAttrFragment(this.Variant, attrs).Invoke);
                    attrs = new AttrRenderFragment(new OnClickAttrFragment(this.dialog, this.i18n, this.gotoNext, attrs).Invoke);

                    string icon;
                    // Steps 60 and 80 get their own icon markup. Every other step, including 30,
                    // 40, 50 and 70 without a location, uses the default, which is the same markup
                    // as the step-50 dialog button.
                    switch (this.currentStep)
                    {
                        case 60:
                            icon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 6h12v12H6z\"/>";
                            break;
                        case 80:
                            icon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zm2.46-7.12l1.41-1.41L12 12.59l2.12-2.12 1.41 1.41L13.41 14l2.12 2.12-1.41 1.41L12 15.41l-2.12 2.12-1.41-1.41L10.59 14l-2.13-2.12zM15.5 4l-1-1h-5l-1 1H5v2h14V4z\"/>";
                            break;
                        default:
                            icon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M8 5v14l11-7z\"/>";
                            break;
                    }

                    attrs = new AttrRenderFragment(new StartIconAttrFragment(attrs, icon).Invoke);
                    NodeRenderFragment text = new NodeRenderFragment(new TextContentFragment(this.stepBtnTxt).Invoke);
                    list.Add(new NodeRenderFragment(new MudButtonFragment(attrs, text).Invoke));
                }

                // The loader is always the last child, after whichever button was chosen.
                list.Add(this.loader);
                NodeRenderFragment children = new NodeRenderFragment(new GroupChildren(list).Invoke);

                builder.AddAttribute(attrIndex, "Size", (object)this.Size);
                builder.AddAttribute(attrIndex + 1, "Variant", (object)this.Variant);
                builder.AddAttribute(attrIndex + 2, "Color", (object)this.btnColor);
                // DisableElevation is on for every step.
                builder.AddAttribute(attrIndex + 3, "DisableElevation", true);
                // comp is wrapped in Some so that GroupContentFragment renders the children
                // against this component.
                builder.AddAttribute(attrIndex + 4, "ChildContent", (object)new RenderFragment(new GroupContentFragment(children, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                // Five attributes follow the opening frame, so index + 6 is returned: with index 0
                // the group occupies 0 to 5 and the caller continues at 6.
                return attrIndex + 5;
            }
        }
    }
}
