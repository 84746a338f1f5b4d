/*
 * Builds Blazor render fragments for a job detail dialog: a quantity field driven by an adaptive
 * form field, a multiline task-text field with a heading, a grid of recorded and modified stamps,
 * and a divider. It also provides callbacks for refreshing and closing the dialog. Each fragment
 * method takes the component, the render tree builder and a starting sequence number, writes its
 * frames and returns the next free number. CombinedRenderFragment and FragmentComposer rely on
 * that returned number to chain fragments one after another. QuantityBinding uses AValModule.bind,
 * so its label field is rebuilt whenever the bound form field changes. Classes keep captured
 * values, such as the translator, the form and the job, in public fields set by their
 * constructors.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns
{
    internal static partial class FragmentFactory
    {
        internal sealed partial class QuantityLabelField : FSharpFunc<Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            /// <summary>
            /// Called again by bind each time the bound field changes. In the tuple, Item1 is the
            /// field value paired with its setter and Item2 is the list of error messages.
            /// </summary>
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>> _arg42)
            {
                FSharpList<string> item2 = _arg42.Item2;
                Tuple<int, FSharpFunc<int, Unit>> item = _arg42.Item1;
                FSharpOption<string> label = FSharpOption<string>.Some(i18n.tran("PCS.frmJobs.lblQuantity"));
                // The current integer value is boxed into an object option for LabelField.Create.
                FSharpOption<object> binding = FSharpOption<object>.Some(item.Item1);
                // The editor child receives both the error list and the value/setter pair. The
                // sixth argument is Some(true) only when status is above 20: 21 gives true and 20
                // gives false. The result is a constant adaptive value, so it changes only because
                // bind calls this method again.
                return FSharp.Data.Adaptive.AValModule.constant<Fun.Blazor.NodeRenderFragment>(LanriNor.Client.Share.BasicControls.LabelField.Create(label, null, binding, null, FSharpOption<Fun.Blazor.NodeRenderFragment>.Some(new Fun.Blazor.NodeRenderFragment(new FragmentFactory.TextFieldComponent(item2, item).Invoke)), FSharpOption<bool>.Some(status > 20), null, null, null, null));
            }
        }

        /// <summary>
        /// Maps a job status to an adaptive quantity field bound to jobForm, using the translator
        /// and form it was built with.
        /// </summary>
        [Serializable]
        internal sealed class QuantityBinding : FSharpFunc<int, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            /// <summary>
            /// Translator handed to QuantityLabelField for the label text.
            /// </summary>
            public Fun.Blazor.I18n.I18n i18n;

            /// <summary>
            /// Form whose int field is bound; UseFieldWithErrors supplies the value, its setter and
            /// its errors.
            /// </summary>
            public Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.JobCuo, string> jobForm;

            [DebuggerNonUserCode]
            internal QuantityBinding(Fun.Blazor.I18n.I18n i18n, Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.JobCuo, string> jobForm)
            {
                this.i18n = i18n;
                this.jobForm = jobForm;
            }

            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(int status)
            {
                // UseFieldWithErrors receives a lambda expression rebuilt from a serialized
                // quotation that selects an int member of JobCuo. Its adaptive result feeds
                // QuantityLabelField through bind, so a new fragment is produced whenever the
                // value or the errors change. The status stays fixed for this call.
                return FSharp.Data.Adaptive.AValModule.bind<Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>>, Fun.Blazor.NodeRenderFragment>(new QuantityLabelField(i18n, status), jobForm.UseFieldWithErrors<int>(Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<Func<LanriNor.Share.Process.JobCuo, int>>(Microsoft.FSharp.Quotations.FSharpExpr.Cast<Func<LanriNor.Share.Process.JobCuo, int>>(Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(FragmentFactory), new Type[] { typeof(LanriNor.Share.Process.JobCuo), typeof(Func<,>), typeof(int), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>) }, Array.Empty<Type>(), Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 3, 81, 116, 121, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 18, 74, 111, 98, 68, 101, 116, 97, 105, 108, 68, 105, 97, 108, 111, 103, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 129, 232, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 69, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 129, 232, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 85, 1, 1, 2, 3, 1, 0, 0, 0, 0, 0, 0 })))));
            }
        }

        /// <summary>
        /// Writes a div holding the translated job-tasks heading with a 12 px top margin;
        /// BoundFieldLabel uses it as label content.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class JobTasksHeader
        {
            public Fun.Blazor.I18n.I18n i18n;

            public JobTasksHeader(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }

            /// <summary>
            /// Uses three sequence numbers: index for the div, index+1 for its style and index+2
            /// for the text. It returns index+3, so index 4 returns 7. These numbers must stay the
            /// same on every render so Blazor's diff can match the frames.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((Fun.Blazor.IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                int num = 0;
                int num2 = index + 1;
                // The StringBuilder comes from a shared pool. The finally block returns it even if
                // AddAttribute throws, and it must not be touched after Return.
                System.Text.StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Produces the style text "margin-top: 12px; ".
                    builder.AddAttribute(num2, "style", ((object)stringBuilder.Append("margin-top").Append(": ").Append(12).Append("px; ")).ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                int num3 = num2 + 1;
                string content = this.i18n.tran("PCS.frmJobs.lblJobTasks");
                builder.AddContent(num3, content);
                num = num3 + 1;
                // Closes the div opened above; OpenElement and CloseElement must pair or the
                // render tree is malformed.
                builder.CloseElement();
                return num;
            }
        }

        /// <summary>
        /// Turns an F# string-to-Unit function into a method usable as Action&lt;string&gt;, so it
        /// can back a Blazor EventCallback.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class StringCallbackAdapter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Callback;

            public StringCallbackAdapter(FSharpFunc<string, Unit> fn)
            {
                this.Callback = fn;
            }

            /// <summary>
            /// Forwards the argument and discards the Unit result.
            /// </summary>
            internal void Invoke(string delegateArg0)
            {
                this.Callback.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Renders a five-line, outlined, dense, full-width MudTextField&lt;string&gt; bound
        /// two-way to a value and a change function.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MultilineTextFieldRenderer
        {
            /// <summary>
            /// Item1 is the text shown in the field; Item2 is called with each new text.
            /// </summary>
            public Tuple<string, FSharpFunc<string, Unit>> binding;

            public MultilineTextFieldRenderer(Tuple<string, FSharpFunc<string, Unit>> binding)
            {
                this.binding = binding;
            }

            /// <summary>
            /// Takes seven sequence numbers starting at index. The component uses index, and Lines,
            /// Variant, Margin, FullWidth, Value and ValueChanged use index+1 through index+6. It
            /// returns index+7, so 10 gives 17.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTextField<string>>(index);
                int result;
                int num = index + 1;
                string item = this.binding.Item1;
                FSharpFunc<string, Unit> item2 = this.binding.Item2;
                builder.AddAttribute(num, "Lines", 5);
                int num2 = num + 1;
                builder.AddAttribute(num2, "Variant", MudBlazor.Variant.Outlined);
                int num3 = num2 + 1;
                builder.AddAttribute(num3, "Margin", MudBlazor.Margin.Dense);
                int num4 = num3 + 1;
                builder.AddAttribute(num4, "FullWidth", true);
                int num5 = num4 + 1;
                builder.AddAttribute(num5, "Value", item);
                // The name joins to "ValueChanged", the Blazor partner of Value that completes the
                // two-way binding. The callback is created with comp as its receiver, so that
                // component handles the event.
                builder.AddAttribute(num5 + 1, string.Concat("Value", "Changed"), Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(comp, new Action<string>(new FragmentFactory.StringCallbackAdapter(item2).Invoke)));
                result = num5 + 2;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Wraps a text binding in a LabelField with the job-tasks heading as content and the
        /// multiline editor as child.
        /// </summary>
        [Serializable]
        internal sealed class BoundFieldLabel : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;

            [DebuggerNonUserCode]
            internal BoundFieldLabel(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }

            /// <summary>
            /// No plain label text is passed because the heading fragment fills that role, and the
            /// flag argument is always Some(false). The result is constant, so it changes only when
            /// the caller supplies a new binding.
            /// </summary>
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> binding)
            {
                FSharpOption<Fun.Blazor.NodeRenderFragment> content = FSharpOption<Fun.Blazor.NodeRenderFragment>.Some(new Fun.Blazor.NodeRenderFragment(new FragmentFactory.JobTasksHeader(i18n).Invoke));
                // The current text is boxed as the field's displayed value.
                FSharpOption<object> binding2 = FSharpOption<object>.Some(binding.Item1);
                return FSharp.Data.Adaptive.AValModule.constant<Fun.Blazor.NodeRenderFragment>(LanriNor.Client.Share.BasicControls.LabelField.Create(null, content, binding2, null, FSharpOption<Fun.Blazor.NodeRenderFragment>.Some(new Fun.Blazor.NodeRenderFragment(new FragmentFactory.MultilineTextFieldRenderer(binding).Invoke)), FSharpOption<bool>.Some(false), null, null, null, null));
            }
        }

        /// <summary>
        /// Writes nothing and returns the index unchanged, so it can sit in a chain of fragments
        /// without shifting later sequence numbers.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal static class EmptyRenderer
        {
            internal static int Invoke(Microsoft.AspNetCore.Components.IComponent _arg2, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i)
            {
                return i;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class FragmentSequence
        {
            /// <summary>
            /// Fragments kept in order; JobDetailGrid supplies an F# list of two fields, which
            /// serves as the enumerable.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerable<Fun.Blazor.NodeRenderFragment> renders;

            public FragmentSequence(System.Collections.Generic.IEnumerable<Fun.Blazor.NodeRenderFragment> renders)
            {
                this.renders = renders;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to a plain Blazor RenderFragment by supplying the component
        /// and a start index.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComponentFragmentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment fragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public ComponentFragmentRenderer(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                // Numbering restarts at 0 because a RenderFragment writes its own region of
                // frames, and the next index it returns is discarded. DefaultArg passes the stored
                // component, or null when the option is None.
                int index = this.fragment.Invoke(Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudGrid with no spacing that holds two two-column fields: who recorded the job
        /// and when, then who last modified it and when.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class JobDetailGrid
        {
            public Fun.Blazor.I18n.I18n i18n;

            public LanriNor.Client.Process.Job.JobDetail job;

            public JobDetailGrid(Fun.Blazor.I18n.I18n i18n, LanriNor.Client.Process.Job.JobDetail job)
            {
                this.i18n = i18n;
                this.job = job;
            }

            /// <summary>
            /// Uses index for the grid, index+1 for Spacing and index+2 for ChildContent, and
            /// returns index+3.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudGrid>(index);
                int result;
                int num = index + 1;
                // The list is built back to front with Cons, so Recorded comes first and Modified
                // second. Each value is the date formatted as yyyy-MM-dd HH:mm:ss, then " / " and
                // the user name. When the date has no value the whole text is empty, and the user
                // is not shown either.
                FSharpList<Fun.Blazor.NodeRenderFragment> fsharpList = FSharpList<Fun.Blazor.NodeRenderFragment>.Cons(LanriNor.Client.Process.Job.JobDetailDialogModule.twoColumnField(LanriNor.Client.Share.BasicControls.LabelField.Create(FSharpOption<string>.Some(this.i18n.tran("PCS.frmJobs.lblRecorded")), null, FSharpOption<object>.Some((this.job.storedGdate != null) ? ("" + this.job.storedGdate.Value.ToString("yyyy-MM-dd HH:mm:ss") + " / " + this.job.storedGuser) : ""), null, null, null, null, null, null, null)), FSharpList<Fun.Blazor.NodeRenderFragment>.Cons(LanriNor.Client.Process.Job.JobDetailDialogModule.twoColumnField(LanriNor.Client.Share.BasicControls.LabelField.Create(FSharpOption<string>.Some(this.i18n.tran("PCS.frmJobs.lblModified")), null, FSharpOption<object>.Some((this.job.storedMdate != null) ? ("" + this.job.storedMdate.Value.ToString("yyyy-MM-dd HH:mm:ss") + " / " + this.job.storedMuser) : ""), null, null, null, null, null, null, null)), FSharpList<Fun.Blazor.NodeRenderFragment>.Empty));
                Fun.Blazor.NodeRenderFragment childContent = new Fun.Blazor.NodeRenderFragment(new FragmentFactory.FragmentSequence(fsharpList).Invoke);
                builder.AddAttribute(num, "Spacing", 0);
                int num2 = num + 1;
                // The child list renders inside its own RenderFragment, with comp captured so the
                // child fragments receive the same component.
                builder.AddAttribute(num2, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new FragmentFactory.ComponentFragmentRenderer(childContent, FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
                result = num2 + 1;
                builder.CloseComponent();
                return result;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal static class DividerRenderer
        {
            /// <summary>
            /// Renders a MudDivider styled "margin: 12px 0px; ", which gives 12 px vertical and 0
            /// px horizontal margins. It uses index and index+1 and returns index+2.
            /// </summary>
            internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudDivider>(index);
                int result;
                int num = index + 1;
                // As in JobTasksHeader, the pooled builder is handed back in the finally block
                // whether or not AddAttribute succeeds.
                System.Text.StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(num, "style", ((object)stringBuilder.Append("margin: ").Append(12).Append("px ").Append(0).Append("px; ")).ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                result = num + 1;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Callback that passes the job's stored id to eka and then notifies the owner.
        /// </summary>
        [Serializable]
        internal sealed class JobDetailRefresher : FSharpFunc<Unit, Unit>
        {
            public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;

            public Fun.Blazor.IComponentHook hook;

            public Microsoft.JSInterop.IJSRuntime js;

            /// <summary>
            /// Loading state of the job detail, passed to eka together with the hook, the JS
            /// runtime and the form.
            /// </summary>
            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<LanriNor.Client.Process.Job.JobDetail>> jobDetail;

            public Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.JobCuo, string> jobForm;

            public LanriNor.Client.Process.Job.JobDetail job;

            [DebuggerNonUserCode]
            internal JobDetailRefresher(FSharpOption<FSharpFunc<Unit, Unit>> onChanged, Fun.Blazor.IComponentHook hook, Microsoft.JSInterop.IJSRuntime js, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<LanriNor.Client.Process.Job.JobDetail>> jobDetail, Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.JobCuo, string> jobForm, LanriNor.Client.Process.Job.JobDetail job)
            {
                this.onChanged = onChanged;
                this.hook = hook;
                this.js = js;
                this.jobDetail = jobDetail;
                this.jobForm = jobForm;
                this.job = job;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // eka is called with the job's storedId, and onChanged runs as soon as eka has
                // returned its task.
                System.Threading.Tasks.Task<Unit> task = FragmentFactory.eka(this.hook, this.js, this.jobDetail, this.jobForm, this.job.storedId);
                // F# represents None as null, so this check skips the notification when no
                // onChanged was given. The result is always the unit value null.
                return (Unit)((this.onChanged == null) ? null : this.onChanged.Value.Invoke(null));
            }
        }

        /// <summary>
        /// Close callback holding the close function, an optional change notification and the
        /// component hook.
        /// </summary>
        [Serializable]
        internal sealed class JobDialogCloser : FSharpFunc<Unit, Unit>
        {
            public FSharpFunc<Unit, Unit> onClose;

            public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;

            public Fun.Blazor.IComponentHook hook;

            [DebuggerNonUserCode]
            internal JobDialogCloser(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onChanged, Fun.Blazor.IComponentHook hook)
            {
                this.onClose = onClose;
                this.onChanged = onChanged;
                this.hook = hook;
            }

            /// <summary>
            /// Runs onClose first, then Hooks.elp with the hook and two null arguments, then
            /// onChanged if it is present.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                this.onClose.Invoke(null);
                System.Threading.Tasks.Task<Unit> unitVar = LanriNor.Client.Process.Job.Hooks.elp(this.hook, null, null);
                return (Unit)((this.onChanged == null) ? null : this.onChanged.Value.Invoke(null));
            }
        }

        /// <summary>
        /// Holds two fragments that render back to back as one.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CombinedRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment render1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment render2;

            public CombinedRenderFragment(Fun.Blazor.NodeRenderFragment render1, Fun.Blazor.NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // render1 starts at index, and the number it returns becomes render2's start, so
                // their sequence numbers never overlap. For example, JobTasksHeader started at 0
                // returns 3; a divider then uses 3 and 4 and returns 5.
                return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Curried form of CombinedRenderFragment: it keeps the first fragment and, given a second,
        /// returns a fragment that renders the first and then the second.
        /// </summary>
        [Serializable]
        internal sealed class FragmentComposer : FSharpFunc<Fun.Blazor.NodeRenderFragment, Fun.Blazor.NodeRenderFragment>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment render1;

            [DebuggerNonUserCode]
            internal FragmentComposer(Fun.Blazor.NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            public override Fun.Blazor.NodeRenderFragment Invoke(Fun.Blazor.NodeRenderFragment render2)
            {
                return new Fun.Blazor.NodeRenderFragment(new FragmentFactory.CombinedRenderFragment(this.render1, render2).Invoke);
            }
        }

        [Serializable]
        internal sealed partial class AdaptiveRenderCombiner : FSharpFunc<Fun.Blazor.NodeRenderFragment, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            /// <summary>
            /// Adaptive fragment supplied at construction and kept for when this function is
            /// invoked with a fragment.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> AdaptiveValue;

            [DebuggerNonUserCode]
            internal AdaptiveRenderCombiner(FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> adaptiveValue)
            {
                this.AdaptiveValue = adaptiveValue;
            }
        }
    }
}
