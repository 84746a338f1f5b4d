/*
 * Supplies the small function objects and render-tree writers used to build a location picker for
 * a job form. Loading-state values holding a list of location details are narrowed to matching
 * entries, unwrapped into a list plus a still-loading flag, and handed to an editor binder that
 * re-renders whenever the adaptive edit permission changes. The attribute writers share one
 * convention: each takes a component, a RenderTreeBuilder and the next free sequence number,
 * writes its frames, and returns the next unused number. Chaining them in order keeps the sequence
 * numbers in one block unique and ascending, which Blazor's diffing depends on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

using Fun.Blazor;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using LanriNor.Share.Process;
using LanriNor.Share;

namespace ToolDuploColumns
{
    static partial class FragmentFactory
    {
        /// <summary>
        /// Turns a (location list, still-loading flag) pair into an adaptive fragment by binding
        /// over the edit permission, so the form is rebuilt each time either the list state or
        /// canEdit changes.
        /// </summary>
        [Serializable]
        internal sealed class LocationEditorBinder : FSharpFunc<Tuple<FSharpList<MlocationDetail>, bool>, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Passed through unchanged, with i18n, allowEdit and jobForm, to each
            /// ToolCartFieldBinder this binder creates.
            /// </summary>
            public IShareStore store;

            public Fun.Blazor.I18n.I18n i18n;

            public bool allowEdit;

            public AdaptiveForm<JobCuo, string> jobForm;

            /// <summary>
            /// Adaptive edit permission. Invoke binds over it, so a new permission value produces a
            /// fresh fragment without reloading the list.
            /// </summary>
            public FSharp.Data.Adaptive.IAdaptiveValue<bool> canEdit;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LocationEditorBinder(IShareStore store, Fun.Blazor.I18n.I18n i18n, bool allowEdit, AdaptiveForm<JobCuo, string> jobForm, FSharp.Data.Adaptive.IAdaptiveValue<bool> canEdit)
            {
                this.store = store;
                this.i18n = i18n;
                this.allowEdit = allowEdit;
                this.jobForm = jobForm;
                this.canEdit = canEdit;
            }
            /// <summary>
            /// Item1 is the location list and Item2 is the flag that LoadingStateUnwrapper sets to
            /// true while data is still arriving.
            /// </summary>
            public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<MlocationDetail>, bool> locationState)
            {

                FSharpList<MlocationDetail> items = locationState.Item1;

                bool isReloading = locationState.Item2;

                // AVal.bind calls the ToolCartFieldBinder with the current canEdit value and
                // tracks the adaptive value it returns, replacing it whenever canEdit changes.
                return FSharp.Data.Adaptive.AValModule.bind((FSharpFunc<bool, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>)(new ToolCartFieldBinder(store, i18n, allowEdit, jobForm, items, isReloading)), canEdit);
            }
        }

        /// <summary>
        /// Predicate that keeps only entries whose LocationTypeId equals 6. It holds no state, so
        /// the shared Instance can be reused everywhere.
        /// </summary>
        [Serializable]
        internal sealed class LocationTypeSixFilter : FSharpFunc<MlocationDetail, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LocationTypeSixFilter()
            {
            }

            public override bool Invoke(MlocationDetail x)
            {
                return x.LocationTypeId == 6;
            }

            /// <summary>
            /// Single shared instance; the class carries no fields, so one copy serves all callers.
            /// </summary>
            internal static readonly LocationTypeSixFilter Instance = new();
        }

        /// <summary>
        /// Applies the stored predicate to a whole list, for use wherever a list-to-list function
        /// is expected, such as in LoadingStateMapper.
        /// </summary>
        [Serializable]
        internal sealed class LocationListFilter : FSharpFunc<FSharpList<MlocationDetail>, FSharpList<MlocationDetail>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<MlocationDetail, bool> predicate;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LocationListFilter(FSharpFunc<MlocationDetail, bool> predicate)
            {
                this.predicate = predicate;
            }

            public override FSharpList<MlocationDetail> Invoke(FSharpList<MlocationDetail> list)
            {
                // ListModule.Filter returns a new list in the original order and leaves the input
                // unchanged; an empty input gives an empty list.
                return ListModule.Filter(predicate, list);
            }
        }

        /// <summary>
        /// Maps the list inside a loading state while keeping its case: Loaded and Reloading values
        /// get Mapper applied to their list, and the cases with no list pass through without
        /// calling Mapper.
        /// </summary>
        [Serializable]
        internal sealed class LoadingStateMapper : FSharpFunc<Fun.Result.LoadingState<FSharpList<MlocationDetail>>, Fun.Result.LoadingState<FSharpList<MlocationDetail>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpList<MlocationDetail>, FSharpList<MlocationDetail>> Mapper;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LoadingStateMapper(FSharpFunc<FSharpList<MlocationDetail>, FSharpList<MlocationDetail>> mapper)
            {
                this.Mapper = mapper;
            }

            public override Fun.Result.LoadingState<FSharpList<MlocationDetail>> Invoke(Fun.Result.LoadingState<FSharpList<MlocationDetail>> state)
            {
                // Dispatch is by union tag. Tag 0 yields NotStartYet and tag 1 yields Loading,
                // both without a list; tag 2 is read as Loaded and tag 3 as Reloading.
                int tag = state.Tag;

                if (tag != 0)
                {
                    if (tag != 1)
                    {
                        if (tag != 2)
                        {
                            // Reloading keeps its case, so the consumer can still show the
                            // filtered old list together with a busy indicator.
                            if (tag == 3)
                            {
                                Fun.Result.LoadingState<FSharpList<MlocationDetail>>.Reloading reloading = (Fun.Result.LoadingState<FSharpList<MlocationDetail>>.Reloading)state;

                                FSharpList<MlocationDetail> item = reloading.Item;

                                return Fun.Result.LoadingState<FSharpList<MlocationDetail>>.NewReloading(Mapper.Invoke(item));
                            }

                            // Any tag other than 0 to 3 also maps to NotStartYet.
                            return Fun.Result.LoadingState<FSharpList<MlocationDetail>>.NotStartYet;
                        }

                        Fun.Result.LoadingState<FSharpList<MlocationDetail>>.Loaded loaded = (Fun.Result.LoadingState<FSharpList<MlocationDetail>>.Loaded)state;

                        FSharpList<MlocationDetail> item2 = loaded.Item;

                        return Fun.Result.LoadingState<FSharpList<MlocationDetail>>.NewLoaded(Mapper.Invoke(item2));
                    }

                    return Fun.Result.LoadingState<FSharpList<MlocationDetail>>.Loading;
                }

                return Fun.Result.LoadingState<FSharpList<MlocationDetail>>.NotStartYet;
            }
        }

        /// <summary>
        /// Flattens a loading state into (list, isBusy). Cases without a list fall back to
        /// defaultValue, so the consumer always gets a list to render.
        /// </summary>
        [Serializable]
        internal sealed class LoadingStateUnwrapper : FSharpFunc<Fun.Result.LoadingState<FSharpList<MlocationDetail>>, Tuple<FSharpList<MlocationDetail>, bool>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpList<MlocationDetail> defaultValue;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LoadingStateUnwrapper(FSharpList<MlocationDetail> defaultValue)
            {
                this.defaultValue = defaultValue;
            }

            /// <summary>
            /// Example: NotStartYet gives (defaultValue, false), Loading gives (defaultValue,
            /// true), Reloading [a] gives ([a], true), and Loaded [a] gives ([a], false).
            /// </summary>
            public override Tuple<FSharpList<MlocationDetail>, bool> Invoke(Fun.Result.LoadingState<FSharpList<MlocationDetail>> x)
            {
                int tag = x.Tag;

                if (tag != 0)
                {
                    if (tag == 1)
                    {
                        // Tag 1 carries no list, so the default stands in while the busy flag is
                        // raised.
                        return new Tuple<FSharpList<MlocationDetail>, bool>(defaultValue, true);
                    }

                    if (tag == 3)
                    {
                        Fun.Result.LoadingState<FSharpList<MlocationDetail>>.Reloading reloading = (Fun.Result.LoadingState<FSharpList<MlocationDetail>>.Reloading)x;

                        return new Tuple<FSharpList<MlocationDetail>, bool>(reloading.Item, true);
                    }

                    // The only tag left after 0, 1 and 3 is read as the Loaded case; the flag is
                    // false because the data is final.
                    Fun.Result.LoadingState<FSharpList<MlocationDetail>>.Loaded loaded = (Fun.Result.LoadingState<FSharpList<MlocationDetail>>.Loaded)x;

                    return new Tuple<FSharpList<MlocationDetail>, bool>(loaded.Item, false);
                }

                // Tag 0 means nothing has been requested yet, so this returns the default list
                // with no busy flag.
                return new Tuple<FSharpList<MlocationDetail>, bool>(defaultValue, false);
            }
        }

        /// <summary>
        /// Composes two loading-state functions, running func1 first and then func2 on its result.
        /// </summary>
        [Serializable]
        internal sealed class LoadingStatePipeline : FSharpFunc<Fun.Result.LoadingState<FSharpList<MlocationDetail>>, Tuple<FSharpList<MlocationDetail>, bool>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Fun.Result.LoadingState<FSharpList<MlocationDetail>>, Fun.Result.LoadingState<FSharpList<MlocationDetail>>> func1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Fun.Result.LoadingState<FSharpList<MlocationDetail>>, Tuple<FSharpList<MlocationDetail>, bool>> func2;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LoadingStatePipeline(FSharpFunc<Fun.Result.LoadingState<FSharpList<MlocationDetail>>, Fun.Result.LoadingState<FSharpList<MlocationDetail>>> func1, FSharpFunc<Fun.Result.LoadingState<FSharpList<MlocationDetail>>, Tuple<FSharpList<MlocationDetail>, bool>> func2)
            {
                this.func1 = func1;
                this.func2 = func2;
            }

            public override Tuple<FSharpList<MlocationDetail>, bool> Invoke(Fun.Result.LoadingState<FSharpList<MlocationDetail>> x)
            {
                // Example: if func1 is a LoadingStateMapper over
                // LocationListFilter(LocationTypeSixFilter.Instance) and func2 is a
                // LoadingStateUnwrapper, then Loaded [x (type 6), y (type 2)] becomes ([x],
                // false).
                return func2.Invoke(func1.Invoke(x));
            }
        }

        /// <summary>
        /// Predicate that matches a location detail by exact LocationId against the id captured at
        /// construction.
        /// </summary>
        [Serializable]
        internal sealed class LocationIdMatcher2 : FSharpFunc<MlocationDetail, bool>
        {
            public int mlocationId;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LocationIdMatcher2(int mlocationId)
            {
                this.mlocationId = mlocationId;
            }

            public override bool Invoke(MlocationDetail x)
            {
                return x.LocationId == mlocationId;
            }
        }

        /// <summary>
        /// Attribute writer that styles a chip as small with the Info color, using two sequence
        /// numbers.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class SizeColorAttributes
        {
            /// <summary>
            /// Example: called with index 4, it writes Size at 4 and Color at 5 and returns 6.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Size", (object)MudBlazor.Size.Small);
                int index2 = index + 1;
                builder.AddAttribute(index2, "Color", (object)MudBlazor.Color.Info);
                return index2 + 1;
            }
        }

        /// <summary>
        /// Node writer that emits the captured job type string as a single text frame.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class JobTypeContent
        {
            public string jobType;

            public JobTypeContent(string jobType)
            {
                this.jobType = jobType;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, jobType);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment into a plain Blazor RenderFragment, so it can be passed as a
        /// component's ChildContent parameter.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DeferredNodeRender
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public DeferredNodeRender(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Child content is rendered into its own frame region, so numbering restarts at 0.
                // The returned next index is not needed here.
                int num = content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Writes a MudChip&lt;string&gt; component with the given attributes and wraps the given
        /// node fragment as its ChildContent.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MudChipRender
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attributes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;

            public MudChipRender(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            /// <summary>
            /// Example: index 10 with SizeColorAttributes puts the component at 10, Size at 11,
            /// Color at 12 and ChildContent at 13, then returns 14.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudChip<string>>(index);
                int index2 = attributes.Invoke(comp, builder, index + 1);
                // ChildContent is added as the last attribute, after the caller's attributes and
                // before CloseComponent, because Blazor accepts attributes only directly after the
                // component is opened.
                builder.AddAttribute(index2, "ChildContent", new RenderFragment(new DeferredNodeRender(content, comp).Invoke));
                builder.CloseComponent();
                return index2 + 1;
            }
        }

        /// <summary>
        /// Node writer that emits nothing and returns the index unchanged, for places where a
        /// fragment is required but there is nothing to show.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class EmptyRenderFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
            {
                return i;
            }
        }

        /// <summary>
        /// Writes a span holding the selected location's name, or an empty span when no location is
        /// selected.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SpanLocationName
        {
            public FSharpOption<MlocationDetail> location;

            public SpanLocationName(FSharpOption<MlocationDetail> location)
            {
                this.location = location;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int num;
                int num2 = index + 1;
                // An F# None option is represented as null, so the null check stands for "no
                // selection" and writes an empty string instead of reading Value.
                builder.AddContent(num2, location != null ? location.Value.Name : string.Empty);
                num = num2 + 1;
                builder.CloseElement();
                return num;
            }
        }

        /// <summary>
        /// Pairs an optional selected location with the node fragment that renders its job type, so
        /// both can be captured together.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LocationJobRow
        {
            public FSharpOption<MlocationDetail> location;

            public NodeRenderFragment jobType;

            public LocationJobRow(FSharpOption<MlocationDetail> location, NodeRenderFragment jobType)
            {
                this.location = location;
                this.jobType = jobType;
            }
        }

        /// <summary>
        /// Attribute writer that sets the component's Error flag from the captured boolean.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ErrorAttribute
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool HasError;

            public ErrorAttribute(bool hasError)
            {
                this.HasError = hasError;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Error", HasError);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs the wrapped attribute writer first and then appends ErrorText at the next index it
        /// returns, so the message follows the earlier attributes in sequence order.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ErrorTextAttribute
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string ErrorMessage;

            public ErrorTextAttribute(AttrRenderFragment render, string errorMessage)
            {
                this.render = render;
                this.ErrorMessage = errorMessage;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The wrapped writer may use any number of sequence numbers, so ErrorText must use
                // the index it returns rather than index + 1.
                int index2 = render.Invoke(comp, builder, index);
                builder.AddAttribute(index2, "ErrorText", ErrorMessage);
                return index2 + 1;
            }
        }

        /// <summary>
        /// Forwards to a single wrapped attribute writer unchanged, letting it fill a slot that
        /// expects this closure shape.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PassThroughAttributes
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public PassThroughAttributes(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Marks the input as required and supplies the message to show when it is left empty,
        /// using two sequence numbers.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class RequiredAttribute
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string RequiredMessage;

            public RequiredAttribute(string requiredMessage)
            {
                this.RequiredMessage = requiredMessage;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Required", true);
                int index2 = index + 1;
                builder.AddAttribute(index2, "RequiredError", RequiredMessage);
                return index2 + 1;
            }
        }

        /// <summary>
        /// Joins two attribute writers. The second starts at the index the first returns, so their
        /// sequence numbers never overlap.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SequencedAttributes
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public SequencedAttributes(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int index2 = render.Invoke(comp, builder, index);
                return render2.Invoke(comp, builder, index2);
            }
        }

        /// <summary>
        /// Appends the selected location, as an option, as the component's Value after the wrapped
        /// attributes.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ValueAttribute
        {
            public FSharpOption<MlocationDetail> location;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public ValueAttribute(FSharpOption<MlocationDetail> location, AttrRenderFragment render)
            {
                this.location = location;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int index2 = render.Invoke(comp, builder, index);
                // The option object itself is passed, so None arrives as null and the bound
                // component sees no selection.
                builder.AddAttribute(index2, "Value", location);
                return index2 + 1;
            }
        }

        /// <summary>
        /// Converts a picker's selected option into a location id and forwards it to the captured
        /// setter.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LocationIdSetter
        {
            public FSharpFunc<int, Unit> setMlocationId;

            public LocationIdSetter(FSharpFunc<int, Unit> setMlocationId)
            {
                this.setMlocationId = setMlocationId;
            }

            internal void Invoke(FSharpOption<MlocationDetail> selected)
            {
                // Clearing the selection (None, which is null) leaves the stored id as it was,
                // because the setter is only called for a real choice.
                if (selected != null)
                {
                    setMlocationId.Invoke(selected.Value.LocationId);
                }
            }
        }

        /// <summary>
        /// Appends a ValueChanged callback after the wrapped attributes, so picking a location
        /// updates the stored location id.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LocationValueChangedAttribute
        {
            public FSharpFunc<int, Unit> setMlocationId;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public LocationValueChangedAttribute(FSharpFunc<int, Unit> setMlocationId, AttrRenderFragment render)
            {
                this.setMlocationId = setMlocationId;
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int index2 = render.Invoke(comp, builder, index);
                // The callback is created against comp, so Blazor dispatches the event through
                // that component and can re-render it after LocationIdSetter runs.
                builder.AddAttribute(index2, "ValueChanged", EventCallback.Factory.Create(comp, new Action<FSharpOption<MlocationDetail>>(new LocationIdSetter(setMlocationId).Invoke)));
                return index2 + 1;
            }
        }

        /// <summary>
        /// Predicate for name search: it matches when the location name contains Needle, ignoring
        /// case with ordinal comparison.
        /// </summary>
        [Serializable]
        internal sealed class LocationNameContains : FSharpFunc<MlocationDetail, bool>
        {
            public string Needle;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LocationNameContains(string needle)
            {
                this.Needle = needle;
            }

            public override bool Invoke(MlocationDetail x)
            {
                // An empty Needle matches every location, because any string contains the empty
                // string.
                return x.Name.Contains(Needle, StringComparison.OrdinalIgnoreCase);
            }
        }

        [Serializable]
        internal sealed partial class LocationSearch : FSharpFunc<string, Task<IEnumerable<MlocationDetail>>>
        {
            /// <summary>
            /// Location list carried by each LocationSearch instance.
            /// </summary>
            public FSharpList<MlocationDetail> locations;
        }
    }


}
