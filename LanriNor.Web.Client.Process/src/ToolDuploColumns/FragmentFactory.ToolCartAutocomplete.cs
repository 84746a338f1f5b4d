/*
 * Builds the tool-cart field of a job form as an autocomplete over location details, using closure
 * classes that each add one Blazor attribute or render step. ToolCartFieldBinder binds the form's
 * ToolCartId value and its errors to LocationLookupBinder, which finds the matching location and
 * then binds the job Status field to JobStatusLabelFactory. That factory wraps the field content
 * in a LabelField whose boolean flag depends on the status, the edit permission and the user's
 * EditJobToolCart right. Inside the autocomplete, attribute renderers are chained so that each one
 * runs its inner fragment first and then writes its own attribute at the returned sequence number.
 * A selection travels back through the ValueChanged callback as a location id, passed to the
 * form's setter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using static Fun.Blazor.Utils.Internal;
using Fun.Css.Internal;
using LanriNor.Share;
using LanriNor.Share.Process;
using static LanriNor.Client.Share.BasicControls;
using LanriNor.Client.Components;

namespace ToolDuploColumns {
    internal static partial class FragmentFactory
    {
        internal sealed partial class LocationIdCallback
        {
            /// <summary>
            /// Turns an autocomplete selection into the id the form stores: a cleared selection is
            /// ignored, and a chosen location is passed on as Some of its LocationId.
            /// </summary>
            internal void Invoke(FSharpOption<MlocationDetail> delegateArg0)
            {
                // F# represents None as null, so this returns when the selection is cleared and
                // never calls setLocationId with None.
                if (delegateArg0 == null) return;
                FSharpOption<MlocationDetail> selected;

                selected = delegateArg0;
                MlocationDetail detail;

                detail = selected!.Value;
                int locationId;

                locationId = detail.LocationId;
                setLocationId.Invoke(FSharpOption<int>.Some(locationId));
            }
        }

        /// <summary>
        /// Adds the ValueChanged attribute after whatever the wrapped fragment writes, so a
        /// selection in the autocomplete reaches the form's setter.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ValueChangedRenderer
        {
            /// <summary>
            /// Form setter for the tool-cart id, handed to LocationIdCallback on each render.
            /// </summary>
            public FSharpFunc<FSharpOption<int>, Unit> setLocationId;

            /// <summary>
            /// Inner attribute chain, run before this renderer's own attribute.
            /// </summary>
            public AttrRenderFragment render;

            public ValueChangedRenderer(FSharpFunc<FSharpOption<int>, Unit> setLocationId, AttrRenderFragment render)
            {
                this.setLocationId = setLocationId;
                this.render = render;
            }

            /// <summary>
            /// Returns the next free sequence number: the inner chain's result plus one for the
            /// attribute written here. For example, if the inner chain returns 9, ValueChanged is
            /// written at 9 and 10 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next;

                next = render.Invoke(comp, builder, index);
                // The callback is created with comp as its receiver, so Blazor dispatches the
                // event through the rendering component, and a new LocationIdCallback is built
                // each render around the current setter.
                builder.AddAttribute<FSharpOption<MlocationDetail>>(next, "ValueChanged", EventCallback.Factory.Create<FSharpOption<MlocationDetail>>((object) comp, new Action<FSharpOption<MlocationDetail>>(new LocationIdCallback(setLocationId)
                       .Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Case-insensitive substring test on a location's Name: a needle of "cart" matches a Name
        /// of "Tool Cart 3".
        /// </summary>
        [Serializable]
        internal sealed class NameContainsPredicate : FSharpFunc<MlocationDetail, bool>
        {
            public string needle;

            [DebuggerNonUserCode]
            internal NameContainsPredicate(string needle)
            {
                this.needle = needle;
            }

            public override bool Invoke(MlocationDetail x) { return x.Name.Contains(needle, StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// Search function given to the autocomplete: every query is answered from the captured
        /// locations list, with no I/O.
        /// </summary>
        [Serializable]
        internal sealed class LocationSearchFunc : FSharpFunc<string, Task<IEnumerable<MlocationDetail>>>
        {
            public FSharpList<MlocationDetail> locations;

            [DebuggerNonUserCode]
            internal LocationSearchFunc(FSharpList<MlocationDetail> locations) { this.locations = locations; }

            /// <summary>
            /// The filtered sequence is wrapped in an already-completed Task, so the asynchronous
            /// SearchFunc contract is met without awaiting anything.
            /// </summary>
            public override Task<IEnumerable<MlocationDetail>> Invoke(string x) { return Task.FromResult<IEnumerable<MlocationDetail>>(FilterLocationsByName(locations, x)); }
        }

        /// <summary>
        /// Adds the SearchFunc attribute after the wrapped fragment's attributes.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SearchFuncRenderer
        {
            public AttrRenderFragment render;

            public FSharpFunc<string, Task<IEnumerable<MlocationDetail>>> searchFunc;

            public SearchFuncRenderer(AttrRenderFragment render, FSharpFunc<string, Task<IEnumerable<MlocationDetail>>> searchFunc)
            {
                this.render = render;
                this.searchFunc = searchFunc;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next;

                next = render.Invoke(comp, builder, index);
                // The F# function object itself is passed as the attribute value; the receiving
                // component must accept this type for the parameter to bind.
                builder.AddAttribute(next, "SearchFunc", (object) searchFunc);
                return next + 1;
            }
        }

        [Serializable]
        internal sealed class LocationNameSelector : FSharpFunc<MlocationDetail, string>
        {
            [DebuggerNonUserCode]
            internal LocationNameSelector() { }

            public override string Invoke(MlocationDetail x) { return x.Name; }

            internal static readonly LocationNameSelector Instance;

            static LocationNameSelector() { Instance = new LocationNameSelector(); }
        }

        /// <summary>
        /// Adds ToStringFunc, which the autocomplete uses to show a location as text; here it is
        /// the LocationNameSelector singleton.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ToStringFuncRenderer
        {
            public AttrRenderFragment render;

            public FSharpFunc<MlocationDetail, string> toStringFunc;

            public ToStringFuncRenderer(AttrRenderFragment render, FSharpFunc<MlocationDetail, string> toStringFunc)
            {
                this.render = render;
                this.toStringFunc = toStringFunc;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next;

                next = render.Invoke(comp, builder, index);
                // Written at the sequence number left by the inner chain, then advanced by one,
                // like the other renderers.
                builder.AddAttribute(next, "ToStringFunc", (object) toStringFunc);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds a fixed dense Margin attribute after the wrapped fragment's attributes.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MarginRenderer
        {
            public AttrRenderFragment render;

            public MarginRenderer(AttrRenderFragment render) { this.render = render; }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next;

                next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Margin", (object) MudBlazor.Margin.Dense);
                return next + 1;
            }
        }

        /// <summary>
        /// Renders the whole autocomplete component for one location field from a snapshot of the
        /// locations, the setter, the current errors and the selected location.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LocationAutocompleteRenderer
        {
            public I18n i18n;

            public FSharpList<MlocationDetail> locations;

            public FSharpFunc<FSharpOption<int>, Unit> setLocationId;

            public FSharpList<string> errors;

            /// <summary>
            /// Currently selected location, or None when the stored id matches no location.
            /// </summary>
            public FSharpOption<MlocationDetail> location;

            public LocationAutocompleteRenderer(I18n i18n, FSharpList<MlocationDetail> locations, FSharpFunc<FSharpOption<int>, Unit> setLocationId, FSharpList<string> errors, FSharpOption<MlocationDetail> location)
            {
                this.i18n = i18n;
                this.locations = locations;
                this.setLocationId = setLocationId;
                this.errors = errors;
                this.location = location;
            }

            /// <summary>
            /// Emits an open/close component frame pair: the component takes the given index and
            /// its attributes start at index + 1. Example: with index 5 the component is opened at
            /// 5, the chain starts at 6, and if it returns 12 Variant is written at 12 and 13 is
            /// returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<LanriNor.Client.Share.Autocomplete<MlocationDetail>>(index);
                IEnumerable<string> errorList;

                errorList = errors;
                bool hasErrors;

                // The error flag is true only when the form reported at least one error for the
                // tool-cart field.
                hasErrors = !SeqModule.IsEmpty<string>(errorList);
                AttrRenderFragment errorFlag;

                errorFlag = new AttrRenderFragment(new ErrorFlagFragment(hasErrors).Invoke);
                string errorText;

                // All error messages are joined with ", " into one text; an empty list gives an
                // empty string.
                errorText = StringModule.Concat(", ", errorList);
                AttrRenderFragment errorAttrs;

                errorAttrs = AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new ErrorTextFragment(errorFlag, errorText).Invoke)).Item;
                AttrRenderFragment validation;

                validation = new AttrRenderFragment(new PassThroughFragment(errorAttrs).Invoke);
                string requiredText;

                // The required-field message is translated on each render through i18n.
                requiredText = i18n.tran("Validation.Required", new object[] { });
                AttrRenderFragment required;

                required = AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new RequiredValidationFragment(requiredText).Invoke)).Item;
                AttrRenderFragment combined;

                // Fragments are wrapped from the inside out, so the innermost ones (error flag,
                // error text, required rule) write their attributes first and each outer wrapper
                // writes after them.
                combined = new AttrRenderFragment(new ConcatenatedFragments(validation, required).Invoke);
                AttrRenderFragment withValue;

                // Value is the resolved location object rather than the id, so the autocomplete
                // can show the selected item with ToStringFunc.
                withValue = new AttrRenderFragment(new ValueFragment(location, combined).Invoke);
                AttrRenderFragment withValueChanged;

                withValueChanged = new AttrRenderFragment(new ValueChangedRenderer(setLocationId, withValue).Invoke);
                FSharpFunc<string, Task<IEnumerable<MlocationDetail>>> search;

                search = new LocationSearchFunc(locations);
                AttrRenderFragment withSearch;

                withSearch = new AttrRenderFragment(new SearchFuncRenderer(withValueChanged, search).Invoke);
                FSharpFunc<MlocationDetail, string> toText;

                toText = LocationNameSelector.Instance;
                AttrRenderFragment withToString;

                withToString = new AttrRenderFragment(new ToStringFuncRenderer(withSearch, toText).Invoke);
                AttrRenderFragment withMargin;

                // Margin is the outermost wrapper; invoking it runs the whole chain down to the
                // error flag before its own attribute.
                withMargin = new AttrRenderFragment(new MarginRenderer(withToString).Invoke);
                int next;

                // index + 1 because the component frame itself took index.
                next = withMargin.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Variant", (object) MudBlazor.Variant.Outlined);
                // Closes the frame opened above; attributes must all be added before this call.
                builder.CloseComponent();
                return next + 1;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class LocationAutocompleteState
        {
            /// <summary>
            /// Holds the same inputs as LocationAutocompleteRenderer plus the isLoading flag,
            /// captured for the field content of one render.
            /// </summary>
            public I18n i18n;

            public FSharpList<MlocationDetail> locations;

            public bool isLoading;

            public FSharpFunc<FSharpOption<int>, Unit> setLocationId;

            public FSharpList<string> errors;

            public FSharpOption<MlocationDetail> location;

            public LocationAutocompleteState(I18n i18n, FSharpList<MlocationDetail> locations, bool isLoading, FSharpFunc<FSharpOption<int>, Unit> setLocationId, FSharpList<string> errors, FSharpOption<MlocationDetail> location)
            {
                this.i18n = i18n;
                this.locations = locations;
                this.isLoading = isLoading;
                this.setLocationId = setLocationId;
                this.errors = errors;
                this.location = location;
            }
        }

        /// <summary>
        /// Builds the labelled field for a given job status; each call yields a constant adaptive
        /// value, so changes arrive only through the outer binds.
        /// </summary>
        [Serializable]
        internal sealed class JobStatusLabelFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
        {
            public IShareStore store;

            public I18n i18n;

            public bool allowEdit;

            public FSharpList<MlocationDetail> locations;

            public bool isLoading;

            public FSharpFunc<FSharpOption<int>, Unit> setLocationId;

            public FSharpList<string> errors;

            public FSharpOption<MlocationDetail> location;

            [DebuggerNonUserCode]
            internal JobStatusLabelFactory(IShareStore store, I18n i18n, bool allowEdit, FSharpList<MlocationDetail> locations, bool isLoading, FSharpFunc<FSharpOption<int>, Unit> setLocationId, FSharpList<string> errors, FSharpOption<MlocationDetail> location)
            {
                this.store = store;
                this.i18n = i18n;
                this.allowEdit = allowEdit;
                this.locations = locations;
                this.isLoading = isLoading;
                this.setLocationId = setLocationId;
                this.errors = errors;
                this.location = location;
            }

            /// <summary>
            /// Creates new prefix and content fragment objects on every status change, each
            /// carrying the captured location and errors.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(int jobStatus)
            {
                FSharpOption<string> label;

                // The label is translated on each call from the resource key.
                label = FSharpOption<string>.Some(i18n.tran("Domain.Process.Job.ToolCart", new object[] { }));
                FSharpOption<NodeRenderFragment> prefix;

                prefix = FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new LocationHolder(location).Invoke));
                FSharpOption<NodeRenderFragment> fieldContent;

                fieldContent = FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new LocationAutocompleteState(i18n, locations, isLoading, setLocationId, errors, location).Invoke));
                bool cond;

                // True unless the status is below 40, editing is allowed and the user holds
                // EditJobToolCart. Example: status 30, allowEdit true, right held gives false;
                // status 40 gives true whatever the rights.
                cond = jobStatus < 40 && allowEdit ? !Stores.HasRights(store, new SystemRight[] { SystemRight.EditJobToolCart }) : true;
                // Only label, prefix, field content and the computed flag are set; every other
                // LabelField option is passed as None.
                return AValModule.constant<NodeRenderFragment>(LabelField.Create(label, (FSharpOption<NodeRenderFragment>) null, (FSharpOption<object>) null, prefix, fieldContent, FSharpOption<bool>.Some(cond), (FSharpOption<string>) null, (FSharpOption<string>) null, (FSharpOption<int>) null, (FSharpOption<CombineKeyValue>) null));
            }
        }

        /// <summary>
        /// Second stage of the binding: receives ((tool-cart id, setter), errors) from the form and
        /// reacts to the job status next.
        /// </summary>
        [Serializable]
        internal sealed class LocationLookupBinder : FSharpFunc<Tuple<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IShareStore store;

            public I18n i18n;

            public bool allowEdit;

            public AdaptiveForm<JobCuo, string> jobForm;

            public FSharpList<MlocationDetail> locations;

            public bool isLoading;

            [DebuggerNonUserCode]
            internal LocationLookupBinder(IShareStore store, I18n i18n, bool allowEdit, AdaptiveForm<JobCuo, string> jobForm, FSharpList<MlocationDetail> locations, bool isLoading)
            {
                this.store = store;
                this.i18n = i18n;
                this.allowEdit = allowEdit;
                this.jobForm = jobForm;
                this.locations = locations;
                this.isLoading = isLoading;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, FSharpList<string>> fieldWithErrors)
            {
                FSharpFunc<FSharpOption<int>, Unit> setLocationId;

                setLocationId = fieldWithErrors.Item1.Item2;
                FSharpOption<int> locationId;

                locationId = fieldWithErrors.Item1.Item1;
                FSharpList<string> errors;

                errors = fieldWithErrors.Item2;
                FSharpOption<MlocationDetail> location;

                // TryFind returns the first location accepted by LocationIdMatcher for the current
                // id, or None; a None id or an id missing from the list leaves the field with no
                // selection.
                location = SeqModule.TryFind<MlocationDetail>(new LocationIdMatcher(locationId), locations);
                // Binding on Status means the label field is rebuilt whenever the job status
                // changes, while the id, setter and errors stay fixed until the outer bind fires
                // again.
                return AValModule.bind<int, NodeRenderFragment>(new JobStatusLabelFactory(store, i18n, allowEdit, locations, isLoading, setLocationId, errors, location), jobForm.UseFieldValue<int>(x => x.Status));
            }
        }

        /// <summary>
        /// Entry point of the tool-cart field binding; holds the form, locations, loading flag and
        /// permission inputs passed down to LocationLookupBinder.
        /// </summary>
        [Serializable]
        internal sealed class ToolCartFieldBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public IShareStore store;

            public I18n i18n;

            public bool allowEdit;

            public AdaptiveForm<JobCuo, string> jobForm;

            public FSharpList<MlocationDetail> locations;

            public bool isLoading;

            [DebuggerNonUserCode]
            internal ToolCartFieldBinder(IShareStore store, I18n i18n, bool allowEdit, AdaptiveForm<JobCuo, string> jobForm, FSharpList<MlocationDetail> locations, bool isLoading)
            {
                this.store = store;
                this.i18n = i18n;
                this.allowEdit = allowEdit;
                this.jobForm = jobForm;
                this.locations = locations;
                this.isLoading = isLoading;
            }

            /// <summary>
            /// The bool argument is not read; the result depends only on the captured fields and
            /// the form's ToolCartId field.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool unused)
            {
                // UseFieldWithErrors pairs the ToolCartId value and setter with its validation
                // errors, so a change to either the value or the errors rebuilds the lookup and
                // everything below it.
                return AValModule.bind<Tuple<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, FSharpList<string>>, NodeRenderFragment>(new LocationLookupBinder(store, i18n, allowEdit, jobForm, locations, isLoading), jobForm.UseFieldWithErrors<FSharpOption<int>>(x => x.ToolCartId));
            }
        }
    }
}
