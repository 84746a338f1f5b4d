/*
 * Builds Blazor render fragments for a job form: an order number text field driven by an adaptive
 * form binding, and a job type label read from loaded job detail. Each small fragment class stores
 * captured values and has an Invoke that writes attributes or elements to a RenderTreeBuilder,
 * starting at a given sequence index and returning the next free index. Fragments chain by feeding
 * one fragment's returned index into the next, so sequence numbers stay consecutive and in a fixed
 * order. JobFormFieldBinder binds the form's OrderNo value and its errors to OrderNumberLabel,
 * which puts a MudTextField built by TextFieldFragment inside a LabelField. JobTypeLabel maps a
 * LoadingState of job detail to a LabelField that shows a master name. The location helpers match,
 * display or carry an optional MlocationDetail or location id.
 */
using Fun.Result;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using static LanriNor.Client.Share.BasicControls;
using LanriNor.Share.Process;

namespace ToolDuploColumns
{
    internal static partial class FragmentFactory
    {
        /// <summary>
        /// Combines two attribute fragments so that render writes first and render2 continues from
        /// the index render returned.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FragmentPair
        {
            [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render2;

            public FragmentPair(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }
            /// <summary>
            /// If index is 10 and render writes two attributes, render returns 12 and render2
            /// starts at 12. The method returns whatever render2 returns.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) => this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
        }
        /// <summary>
        /// Writes the Required and RequiredError parameters on two consecutive sequence numbers,
        /// using the message stored at construction.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class RequiredErrorFragment
        {
            [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string ErrorMessage;

            public RequiredErrorFragment(string ErrorMessage)
            {
                this.ErrorMessage = ErrorMessage;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Required", true);
                int index2 = index + 1;
                builder.AddAttribute(index2, "RequiredError", (object)this.ErrorMessage);
                // Called with index 4, it writes at 4 and 5 and returns 6, so the next fragment
                // continues without reusing a sequence number.
                return index2 + 1;
            }
        }
        /// <summary>
        /// Same chaining as FragmentPair. In TextFieldFragment it places the required attributes
        /// after the value and error attributes.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SequencedFragments
        {
            [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render2;

            public SequencedFragments(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }
            /// <summary>
            /// The first fragment's returned index becomes the second fragment's starting index, so
            /// the second never overwrites the first fragment's sequence numbers.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) => this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
        }
        /// <summary>
        /// Lets the wrapped fragment write first, then adds Margin set to Dense at the index the
        /// wrapped fragment returned.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MarginFragment
        {
            [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public MarginFragment(Fun.Blazor.AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                var index2 = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(index2, "Margin", (object)MudBlazor.Margin.Dense);
                // Returns one past the Margin attribute's index, so any caller can keep appending.
                return index2 + 1;
            }
        }
        /// <summary>
        /// Renders one MudTextField&lt;string&gt; component. Its parameters come from a chain of
        /// attribute fragments that Invoke rebuilds on each call from the captured translator,
        /// errors and binding.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TextFieldFragment
        {
            /// <summary>
            /// Used to localize the required-field message on each render.
            /// </summary>
            public Fun.Blazor.I18n.I18n Translator;
            /// <summary>
            /// Validation messages for the field. An empty list means the field is not flagged as
            /// in error.
            /// </summary>
            public FSharpList<string> errors;
            /// <summary>
            /// Item1 is the current text and Item2 is the callback that receives new text. Both go
            /// to ValueChangeBinder.
            /// </summary>
            public Tuple<string, FSharpFunc<string, Microsoft.FSharp.Core.Unit>> binding;

            public TextFieldFragment(Fun.Blazor.I18n.I18n Translator, FSharpList<string> errors, Tuple<string, FSharpFunc<string, Microsoft.FSharp.Core.Unit>> binding)
            {
                this.Translator = Translator;
                this.errors = errors;
                this.binding = binding;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The component is opened at index, and all of its parameters use index+1 onward.
                // It must be closed before the method returns.
                builder.OpenComponent<global::MudBlazor.MudTextField<string>>(index);
                int index2;
                int index3 = index + 1;
                Fun.Blazor.AttrRenderFragment value, value2, value3, value4, value5;
                // The local named label is reassigned three times: first the bound value, then the
                // joined error text, then the translated required message. Each value is captured
                // by a fragment before the next assignment.
                string label = binding.Item1;
                FSharpFunc<string, Microsoft.FSharp.Core.Unit> setValue = binding.Item2;
                // value5 first holds the value-and-setter fragment. AttributePassRenderer wraps it
                // into value4, and value5 is then reused for the error fragment.
                value5 = new Fun.Blazor.AttrRenderFragment(new ValueChangeBinder(label, setValue).Invoke);
                value4 = new Fun.Blazor.AttrRenderFragment(new AttributePassRenderer(value5).Invoke);
                IEnumerable<string> strings = errors;
                Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper wrapper;
                // x1 is true when at least one error message exists. An empty list gives false.
                bool x1 = !SeqModule.IsEmpty<string>(strings);
                value3 = new Fun.Blazor.AttrRenderFragment(new ErrorFlagRenderer(x1).Invoke);
                // Messages are joined with a comma and a space: ["Required", "Too short"] becomes
                // "Required, Too short", and an empty list becomes an empty string.
                label = StringModule.Concat(", ", strings);
                wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new Fun.Blazor.AttrRenderFragment(new ErrorTextRenderer(value3, label).Invoke));
                value5 = wrapper.Item;
                // value2 emits the value binding attributes first, then the error attributes built
                // from x1 and the joined text.
                value2 = new Fun.Blazor.AttrRenderFragment(new FragmentPair(value4, value5).Invoke);
                label = Translator.tran("Validation.Required", Array.Empty<object>());
                wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new Fun.Blazor.AttrRenderFragment(new RequiredErrorFragment(label).Invoke));
                value4 = wrapper.Item;
                // The required attributes follow value2, and MarginFragment adds Margin at the
                // end. The resulting parameter order is value binding, error, required, then
                // margin.
                value = new Fun.Blazor.AttrRenderFragment(new SequencedFragments(value2, value4).Invoke);
                value = new Fun.Blazor.AttrRenderFragment(new MarginFragment(value).Invoke);
                // The whole chain starts at index+1. Variant is written at the index the chain
                // returns, and index2 is one past it.
                int index4 = value.Invoke(comp, builder, index3);
                builder.AddAttribute(index4, "Variant", (object)MudBlazor.Variant.Outlined);
                index2 = index4 + 1;
                // Pairs with the OpenComponent above. The returned index2 lets a caller keep
                // numbering after the component.
                builder.CloseComponent();
                return index2;
            }
        }
        /// <summary>
        /// Turns the OrderNo binding and its error list into an adaptive LabelField. The result is
        /// a constant, so it never changes by itself; a new one appears when JobFormFieldBinder's
        /// bind supplies a new pair.
        /// </summary>
        [Serializable]
        internal sealed class OrderNumberLabel : FSharpFunc<Tuple<Tuple<string, FSharpFunc<string, Microsoft.FSharp.Core.Unit>>, FSharpList<string>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n Translator;
            /// <summary>
            /// Captured once, when JobFormFieldBinder creates this instance.
            /// </summary>
            public bool canEdit;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal OrderNumberLabel(Fun.Blazor.I18n.I18n Translator, bool canEdit)
            {
                this.Translator = Translator;
                this.canEdit = canEdit;
            }
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Tuple<Tuple<string, FSharpFunc<string, Microsoft.FSharp.Core.Unit>>, FSharpList<string>> _arg13)
            {
                FSharpList<string> errors = _arg13.Item2;
                Tuple<string, FSharpFunc<string, Microsoft.FSharp.Core.Unit>> binding = _arg13.Item1;
                // The caption is translated again on every Invoke.
                FSharpOption<string> label = FSharpOption<string>.Some(Translator.tran("PCS.frmJobs.lblOrderNr", Array.Empty<object>()));
                // The current OrderNo text is boxed and passed as the field's displayed value.
                FSharpOption<object> value = FSharpOption<object>.Some((object)binding.Item1);
                // The text field fragment is the fifth argument and the negation of canEdit is the
                // sixth, so canEdit true passes Some(false). Options left unset are passed as
                // null, which is how F# represents None.
                return FSharp.Data.Adaptive.AValModule.constant<Fun.Blazor.NodeRenderFragment>(LanriNor.Client.Share.BasicControls.LabelField.Create(label, (FSharpOption<Fun.Blazor.NodeRenderFragment>)null, value, (FSharpOption<Fun.Blazor.NodeRenderFragment>)null, FSharpOption<Fun.Blazor.NodeRenderFragment>.Some(new Fun.Blazor.NodeRenderFragment(new TextFieldFragment(Translator, errors, binding).Invoke)), FSharpOption<bool>.Some(!this.canEdit), (FSharpOption<string>)null, (FSharpOption<string>)null, (FSharpOption<int>)null, (FSharpOption<Fun.Css.Internal.CombineKeyValue>)null));
            }
        }
        /// <summary>
        /// Maps a canEdit flag to an adaptive fragment for the job form's OrderNo field.
        /// </summary>
        [Serializable]
        internal sealed class JobFormFieldBinder : FSharpFunc<bool, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n Translator;
            public Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.JobCuo, string> jobForm;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal JobFormFieldBinder(Fun.Blazor.I18n.I18n Translator, Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.JobCuo, string> jobForm)
            {
                this.Translator = Translator;
                this.jobForm = jobForm;
            }
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(bool canEdit)
            {
                // AVal.bind reruns OrderNumberLabel whenever the OrderNo value or its error list
                // changes. Each run reuses the same Translator and canEdit.
                return FSharp.Data.Adaptive.AValModule.bind<Tuple<Tuple<string, FSharpFunc<string, Microsoft.FSharp.Core.Unit>>, FSharpList<string>>, Fun.Blazor.NodeRenderFragment>(
                    new OrderNumberLabel(Translator, canEdit),
                    this.jobForm.UseFieldWithErrors<string>(x => x.OrderNo));
            }
        }
        /// <summary>
        /// Maps the job detail loading state to a read-only LabelField that shows the job master
        /// name.
        /// </summary>
        [Serializable]
        internal sealed class JobTypeLabel : FSharpFunc<LoadingState<LanriNor.Client.Process.Job.JobDetail>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n Translator;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal JobTypeLabel(Fun.Blazor.I18n.I18n Translator) => this.Translator = Translator;
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(LoadingState<LanriNor.Client.Process.Job.JobDetail> jobDetail)
            {
                FSharpOption<string> label = FSharpOption<string>.Some(Translator.tran("PCS.frmJobs.lblJobType", Array.Empty<object>()));
                // Only the Loaded and Reloading states carry a JobDetail. Any other state leaves
                // the option null, which means None.
                FSharpOption<LanriNor.Client.Process.Job.JobDetail> fsharpOption = jobDetail is LoadingState<LanriNor.Client.Process.Job.JobDetail>.Loaded ? FSharpOption<LanriNor.Client.Process.Job.JobDetail>.Some(((LoadingState<LanriNor.Client.Process.Job.JobDetail>.Loaded)jobDetail).Item) : (jobDetail is LoadingState<LanriNor.Client.Process.Job.JobDetail>.Reloading ? FSharpOption<LanriNor.Client.Process.Job.JobDetail>.Some(((LoadingState<LanriNor.Client.Process.Job.JobDetail>.Reloading)jobDetail).Item) : null);
                // Each navigation step is optional. A missing stored location or job master stops
                // the chain and yields None.
                FSharpOption<LanriNor.Client.Process.Job.MlocationNavigation> fsharpOption1 = fsharpOption != null ? fsharpOption.Value.storedMlocation : null;
                FSharpOption<LanriNor.Client.Process.Job.JobMasterNavigation> jobMasterNavigation = fsharpOption1 != null ? fsharpOption1.Value.jobMaster : null;
                FSharpOption<string> orDefault = jobMasterNavigation != null ? FSharpOption<string>.Some(jobMasterNavigation.Value.masterName) : null;
                // None becomes an empty string, so while the detail is not yet available the label
                // shows a blank value.
                string str = orDefault == null ? string.Empty : orDefault.Value;

                // The label is wrapped as a constant, and no edit content or flag is passed.
                return FSharp.Data.Adaptive.AValModule.constant<Fun.Blazor.NodeRenderFragment>(LanriNor.Client.Share.BasicControls.LabelField.Create(label, (FSharpOption<Fun.Blazor.NodeRenderFragment>)null, FSharpOption<System.Object>.Some((System.Object)str), (FSharpOption<Fun.Blazor.NodeRenderFragment>)null, (FSharpOption<Fun.Blazor.NodeRenderFragment>)null, (FSharpOption<bool>)null, (FSharpOption<string>)null, (FSharpOption<string>)null, (FSharpOption<int>)null, (FSharpOption<Fun.Css.Internal.CombineKeyValue>)null));
            }
        }
        /// <summary>
        /// Predicate that tests whether a location detail has the captured location id.
        /// </summary>
        [Serializable]
        internal sealed class LocationIdMatcher : FSharpFunc<LanriNor.Share.Process.MlocationDetail, bool>
        {
            public FSharpOption<int> locationId;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LocationIdMatcher(FSharpOption<int> locationId) => this.locationId = locationId;
            public override bool Invoke(LanriNor.Share.Process.MlocationDetail x)
            {
                // A None id never matches. Some 7 matches a detail whose LocationId is 7.
                return this.locationId != null && this.locationId.Value == x.LocationId;
            }
        }
        /// <summary>
        /// Writes a span element whose text is the location's name, or an empty string when the
        /// location is None.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class LocationNameSpan
        {
            public FSharpOption<MlocationDetail> location;

            public LocationNameSpan(FSharpOption<MlocationDetail> location)
            {
                this.location = location;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // Called with index 0, the span opens at 0, the text uses 1 and the method returns
                // 2.
                builder.OpenElement(index, ((Fun.Blazor.IElementBuilder)Fun.Blazor.DslElements_generated.span).Name);
                int index2;
                int index3 = index + 1;
                FSharpOption<MlocationDetail> location = this.location;
                // A None location skips the Name access, so no member is read on a null option.
                FSharpOption<string> primVal3 = location == null ? (FSharpOption<string>)null : FSharpOption<string>.Some(location.Value.Name);
                string x2 = primVal3 == null ? string.Empty : primVal3.Value;
                builder.AddContent(index3, x2);
                index2 = index3 + 1;
                builder.CloseElement();
                return index2;
            }
        }
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class LocationHolder
        {
            /// <summary>
            /// Holds the optional location; None is stored as null.
            /// </summary>
            public FSharpOption<MlocationDetail> location;

            public LocationHolder(FSharpOption<MlocationDetail> location)
            {
                this.location = location;
            }
        }
        /// <summary>
        /// Writes the Error parameter from the stored flag at index and returns index+1.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ErrorFlagFragment
        {
            [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool HasError;

            public ErrorFlagFragment(bool HasError)
            {
                this.HasError = HasError;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Error", this.HasError);
                return index + 1;
            }
        }
        /// <summary>
        /// Lets render write first, then adds ErrorText with the stored text at the index render
        /// returned.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ErrorTextFragment
        {
            [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Text;

            public ErrorTextFragment(Fun.Blazor.AttrRenderFragment render, string Text)
            {
                this.render = render;
                this.Text = Text;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                var index2 = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(index2, "ErrorText", (object)this.Text);
                // One past the ErrorText attribute, so a following fragment continues the
                // numbering.
                return index2 + 1;
            }
        }
        /// <summary>
        /// Forwards the unchanged index to render2 and returns its result, adding no attribute of
        /// its own.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class PassThroughFragment
        {
            [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render2;

            public PassThroughFragment(Fun.Blazor.AttrRenderFragment render2)
            {
                this.render2 = render2;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) => this.render2.Invoke(comp, builder, index);
        }
        /// <summary>
        /// Writes the same two parameters as RequiredErrorFragment: Required set to true, then
        /// RequiredError with Message. It uses index and index+1 and returns index+2.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class RequiredValidationFragment
        {
            [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public string Message;

            public RequiredValidationFragment(string Message)
            {
                this.Message = Message;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Required", true);
                int index2 = index + 1;
                builder.AddAttribute(index2, "RequiredError", (object)this.Message);
                return index2 + 1;
            }
        }
        /// <summary>
        /// Chains two attribute fragments, passing the first fragment's returned index into the
        /// second.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ConcatenatedFragments
        {
            [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;
            [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render2;

            public ConcatenatedFragments(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) => this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
        }
        /// <summary>
        /// Appends a Value parameter that carries the optional location itself, after whatever
        /// render writes.
        /// </summary>
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ValueFragment
        {
            public FSharpOption<MlocationDetail> location;
            [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public ValueFragment(FSharpOption<MlocationDetail> location, Fun.Blazor.AttrRenderFragment render)
            {
                this.location = location;
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                var index2 = this.render.Invoke(comp, builder, index);
                // The option object is passed as it is, so a None location arrives as null.
                builder.AddAttribute(index2, "Value", (object)this.location);
                return index2 + 1;
            }
        }
        [Serializable]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class LocationIdCallback
        {
            /// <summary>
            /// Stores the callback that receives an optional location id.
            /// </summary>
            public FSharpFunc<FSharpOption<int>, Microsoft.FSharp.Core.Unit> setLocationId;

            public LocationIdCallback(FSharpFunc<FSharpOption<int>, Microsoft.FSharp.Core.Unit> setLocationId)
            {
                this.setLocationId = setLocationId;
            }
        }
    }
}
