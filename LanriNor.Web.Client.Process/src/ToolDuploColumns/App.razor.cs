/*
 * Builds a place-picker autocomplete and a loading bar for a Blazor page, plus the pieces that
 * turn a search string into OData filter text. PlaceAutocompleteRenderer opens a MudAutocomplete
 * and works out the selected item from a LoadingState. It then stacks attribute fragments, each
 * wrapping the previous one, so every fragment passes the next free sequence number to the next.
 * The same setF callback receives both new selections and the clear button's None.
 * NameOrDimensionFilter and LocationFilter add clauses to a shared StringBuilder, each one led by
 * its query builder's Operator.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Fun.Blazor;
using Fun.Result;
using Microsoft.FSharp.Core;
using MudBlazor;
using LocationNode = LocationNavigationNode<int, LocationDetail2<string>, string>;

namespace ToolDuploColumns
{
    internal static partial class BlazorDslHelpers
    {
        internal sealed partial class ClearSelectionHandler
        {
            /// <summary>
            /// Passing null gives setF an FSharpOption None, since F# represents None as null, so a
            /// clear-button click empties the selection.
            /// </summary>
            internal void Invoke(MouseEventArgs delegateArg0)
            {
                setF.Invoke(null);
            }
        }

        /// <summary>
        /// Holds the selection setter and the inner attribute fragment, so the OnClearButtonClick
        /// callback can be added after every inner attribute.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ClearButtonAttribute
        {
            public FSharpFunc<FSharpOption<int>, Unit> setF;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            public ClearButtonAttribute(FSharpFunc<FSharpOption<int>, Unit> setF, Fun.Blazor.AttrRenderFragment render)
            {
                this.setF = setF;
                this.render = render;
            }

            /// <summary>
            /// The inner fragment runs first and returns the next free sequence number, which this
            /// attribute then takes. If render returns 7, OnClearButtonClick goes at 7 and 8 is
            /// returned, so no two attributes share a sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = render.Invoke(comp, builder, index);
                
                builder.AddAttribute(num, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ClearSelectionHandler(setF).Invoke)));

                return num + 1;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NameFilterClause
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.OData.Query.DslCE.OdataOrQuery<object> QueryBuilder;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Value;

            public NameFilterClause(Fun.OData.Query.DslCE.OdataOrQuery<object> queryBuilder, string value)
            {
                QueryBuilder = queryBuilder;
                Value = value;
            }

            /// <summary>
            /// An empty clause leaves the builder untouched, so no dangling operator or "()"
            /// appears. Otherwise the operator is appended, then the value in parentheses.
            /// </summary>
            internal StringBuilder Invoke(StringBuilder sb)
            {
                if (string.IsNullOrEmpty(Value))
                {
                    return sb;
                }

                return sb.Append(QueryBuilder.Operator).Append("(").Append(Value).Append(")");
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class Dim1FilterClause
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.OData.Query.DslCE.OdataOrQuery<object> QueryBuilder;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Value;

            public Dim1FilterClause(Fun.OData.Query.DslCE.OdataOrQuery<object> queryBuilder, string value)
            {
                QueryBuilder = queryBuilder;
                Value = value;
            }

            /// <summary>
            /// Works like NameFilterClause: an empty value is skipped, otherwise the operator and
            /// "(value)" are appended.
            /// </summary>
            internal StringBuilder Invoke(StringBuilder sb)
            {
                if (string.IsNullOrEmpty(Value))
                {
                    return sb;
                }

                return sb.Append(QueryBuilder.Operator).Append("(").Append(Value).Append(")");
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class Dim2FilterClause
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.OData.Query.DslCE.OdataOrQuery<object> QueryBuilder;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Value;

            public Dim2FilterClause(Fun.OData.Query.DslCE.OdataOrQuery<object> queryBuilder, string value)
            {
                QueryBuilder = queryBuilder;
                Value = value;
            }

            /// <summary>
            /// Same rule as the other clauses: skip when empty, else append the operator and
            /// "(value)".
            /// </summary>
            internal StringBuilder Invoke(StringBuilder sb)
            {
                if (string.IsNullOrEmpty(Value))
                {
                    return sb;
                }

                return sb.Append(QueryBuilder.Operator).Append("(").Append(Value).Append(")");
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NameOrDimensionFilter
        {
            public string str;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.OData.Query.DslCE.OdataOrQuery<object> QueryBuilder;

            public NameOrDimensionFilter(string str, Fun.OData.Query.DslCE.OdataOrQuery<object> queryBuilder)
            {
                this.str = str;
                QueryBuilder = queryBuilder;
            }

            /// <summary>
            /// The text is always matched against Name. Only when it parses as an int is it also
            /// matched against Dim1, Dim2 and Dim3, each joined with the or-builder's Operator. For
            /// "42", four clauses are appended: contains(Name, '42'), then Dim1 eq 42, Dim2 eq 42
            /// and Dim3 eq 42. For "pump", only the Name clause is appended.
            /// </summary>
            internal StringBuilder Invoke(StringBuilder sb)
            {
                // Single quotes are doubled first, which is how an OData string literal escapes a
                // quote, and the result is then URL-encoded. HttpUtility.UrlEncode turns spaces
                // into '+'.
                string nameFilter = "contains(Name, '" + HttpUtility.UrlEncode(str?.Replace("'", "''")) + "')";

                StringBuilder withName = new Fun.OData.Query.DslCE.Internal.FilterCombinator(new NameFilterClause(QueryBuilder, nameFilter).Invoke).Invoke(sb);

                // int.TryParse accepts surrounding whitespace and a leading sign, so " -3 " also
                // adds the dimension clauses, with the value -3.
                if (!int.TryParse(str, out int number))
                {
                    return Fun.OData.Query.DslCE.Internal.emptyFilterCombinator.Invoke(withName);
                }

                string dim1Filter = "Dim1 eq " + number;

                StringBuilder withDim1 = new Fun.OData.Query.DslCE.Internal.FilterCombinator(new Dim1FilterClause(QueryBuilder, dim1Filter).Invoke).Invoke(withName);

                string dim2Filter = "Dim2 eq " + number;

                StringBuilder withDim2 = new Fun.OData.Query.DslCE.Internal.FilterCombinator(new Dim2FilterClause(QueryBuilder, dim2Filter).Invoke).Invoke(withDim1);

                string dim3Filter = "Dim3 eq " + number;

                // Dim3 is appended directly rather than through a clause object. Its text is never
                // empty, so the result is the same.
                return withDim2.Append(QueryBuilder.Operator).Append("(").Append(dim3Filter).Append(")");
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AndFilterClause
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.OData.Query.DslCE.ODataAndFilterBuilder<object> AndQueryBuilder;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Value;

            public AndFilterClause(Fun.OData.Query.DslCE.ODataAndFilterBuilder<object> andQueryBuilder, string value)
            {
                AndQueryBuilder = andQueryBuilder;
                Value = value;
            }

            /// <summary>
            /// Works like the or-clauses but takes its operator from the and-builder, so every
            /// clause it adds narrows the match.
            /// </summary>
            internal StringBuilder Invoke(StringBuilder sb)
            {
                if (string.IsNullOrEmpty(Value))
                {
                    return sb;
                }

                return sb.Append(AndQueryBuilder.Operator).Append("(").Append(Value).Append(")");
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LocationFilter
        {
            public string str;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.OData.Query.DslCE.ODataAndFilterBuilder<object> AndQueryBuilder;

            public LocationFilter(string str, Fun.OData.Query.DslCE.ODataAndFilterBuilder<object> andQueryBuilder)
            {
                this.str = str;
                AndQueryBuilder = andQueryBuilder;
            }

            /// <summary>
            /// Splits "location-place" input at the first dash. The part before the dash must be in
            /// Location/Name, and the part after goes through BuildODataFilter, with the two joined
            /// by the and-operator. For "Oslo-Dock 3", the location is "Oslo" and the place text is
            /// "Dock 3". For "A-B-C", the location is "A" and the place text is "B-C".
            /// </summary>
            internal StringBuilder Invoke(StringBuilder sb)
            {
                // Null or empty input adds nothing and goes through the library's empty
                // combinator.
                if (string.IsNullOrEmpty(str))
                {
                    return Fun.OData.Query.DslCE.Internal.emptyFilterCombinator.Invoke(sb);
                }

                int dashIndex = str.IndexOf('-');

                // With no dash (-1), a leading dash (0) or a trailing dash, there is no usable
                // split. "-abc" and "abc-" are therefore searched whole, trimmed, as a single
                // filter.
                if (dashIndex <= 0 || dashIndex >= str.Length - 1)
                {
                    string searchText = BuildODataFilter(str.Trim());

                    if (string.IsNullOrEmpty(searchText))
                    {
                        return sb;
                    }

                    return sb.Append(AndQueryBuilder.Operator).Append("(").Append(searchText).Append(")");
                }

                // Both quote kinds are removed rather than escaped, so the location name can't end
                // the OData string literal early.
                string locationName = str.Substring(0, dashIndex).Replace("'", "").Replace("\"", "").Trim();

                string locationFilter = "contains(Location/Name, '" + HttpUtility.UrlEncode(locationName) + "')";

                StringBuilder withLocation = new Fun.OData.Query.DslCE.Internal.FilterCombinator(new AndFilterClause(AndQueryBuilder, locationFilter).Invoke).Invoke(sb);

                // The text after the dash is not trimmed here, so any leading space reaches
                // BuildODataFilter as it is.
                string placeFilter = BuildODataFilter(str.Substring(dashIndex + 1));

                // An empty place filter leaves only the location clause, with no trailing
                // operator.
                if (string.IsNullOrEmpty(placeFilter))
                {
                    return withLocation;
                }

                return withLocation.Append(AndQueryBuilder.Operator).Append("(").Append(placeFilter).Append(")");
            }
        }

        /// <summary>
        /// A stateless function that wraps a node in Some, which is why one shared Instance is
        /// enough.
        /// </summary>
        [Serializable]
        internal sealed class SomeWrapper : FSharpFunc<LocationNode, FSharpOption<LocationNode>>
        {
            internal static readonly SomeWrapper Instance = new SomeWrapper();

            [DebuggerNonUserCode]
            internal SomeWrapper()
            {
            }

            public override FSharpOption<LocationNode> Invoke(LocationNode Value)
            {
                return FSharpOption<LocationNode>.Some(Value);
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ProcessApiSearch
        {
            /// <summary>
            /// Captured at construction so that each search keystroke can reach the API without the
            /// renderer.
            /// </summary>
            public LanriNor.Client.Components.ProcessApi processApi;

            public ProcessApiSearch(LanriNor.Client.Components.ProcessApi processApi)
            {
                this.processApi = processApi;
            }

            /// <summary>
            /// Adapts the captured API to the single-string delegate shape that the search
            /// attribute stores.
            /// </summary>
            internal Task<IEnumerable<FSharpOption<LocationNode>>> Invoke(string delegateArg0)
            {
                return SearchPlacesAsync(processApi, delegateArg0);
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SearchFuncAttribute
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Func<string, Task<IEnumerable<FSharpOption<LocationNode>>>> value;

            public SearchFuncAttribute(Func<string, Task<IEnumerable<FSharpOption<LocationNode>>>> value)
            {
                this.value = value;
            }

            /// <summary>
            /// The lambda captures the local copy of the delegate, not this attribute object. One
            /// attribute is written, so index+1 is the next free slot. The component argument is
            /// not used.
            /// </summary>
            internal int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                // MudBlazor 7 passes a cancellation token too; the search does not use it.
                Func<string, Task<IEnumerable<FSharpOption<LocationNode>>>> search = value;
                builder.AddAttribute(index, "SearchFunc", (object)new Func<string, System.Threading.CancellationToken, Task<IEnumerable<FSharpOption<LocationNode>>>>((text, _) => search(text)));

                return index + 1;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChainedRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.AttrRenderFragment render2;

            public ChainedRenderFragment(Fun.Blazor.AttrRenderFragment render, Fun.Blazor.AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            /// <summary>
            /// The second fragment starts at whatever sequence number the first returns, so the two
            /// can be chained to any depth without overlapping.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        [Serializable]
        internal sealed class DefaultStringOption : FSharpFunc<FSharpOption<string>, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string value;

            [DebuggerNonUserCode]
            internal DefaultStringOption(string value)
            {
                this.value = value;
            }

            /// <summary>
            /// A null option is None and yields the fallback. The renderer uses string.Empty as the
            /// fallback, so no selection shows an empty text box.
            /// </summary>
            public override string Invoke(FSharpOption<string> option)
            {
                if (option == null)
                {
                    return value;
                }

                return option.Value;
            }
        }

        [Serializable]
        internal sealed class OptionToStringAdapter : FSharpFunc<FSharpOption<LocationNode>, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpOption<string>, string> func2;

            [DebuggerNonUserCode]
            internal OptionToStringAdapter(FSharpFunc<FSharpOption<string>, string> func2)
            {
                this.func2 = func2;
            }

            /// <summary>
            /// The node option is first turned into an optional label by FormatLocationLabel, then
            /// func2 supplies the default when there is no label.
            /// </summary>
            public override string Invoke(FSharpOption<LocationNode> x)
            {
                return func2.Invoke(FormatLocationLabel(x));
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ToStringInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpOption<LocationNode>, string> Converter;

            public ToStringInvoker(FSharpFunc<FSharpOption<LocationNode>, string> converter)
            {
                Converter = converter;
            }

            /// <summary>
            /// Wraps the F# function in a Func delegate, which is the type the ToStringFunc
            /// parameter receives.
            /// </summary>
            internal string Invoke(FSharpOption<LocationNode> delegateArg0)
            {
                return Converter.Invoke(delegateArg0);
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PlaceAutocompleteRenderer
        {
            /// <summary>
            /// Every value the autocomplete needs is captured at construction. A new renderer has
            /// to be built whenever place or the write right changes.
            /// </summary>
            public LanriNor.Client.Components.ProcessApi processApi;

            public Fun.Blazor.I18n.I18n Translator;

            /// <summary>
            /// When false, the autocomplete is rendered read-only.
            /// </summary>
            public bool hasAllWriteRight;

            /// <summary>
            /// Shared by the value-changed handler and the clear button, so both paths update the
            /// same selected-id state.
            /// </summary>
            public FSharpFunc<FSharpOption<int>, Unit> setF;

            public Fun.Result.LoadingState<LocationNode> place;

            public PlaceAutocompleteRenderer(LanriNor.Client.Components.ProcessApi processApi, Fun.Blazor.I18n.I18n translator, bool hasAllWriteRight, FSharpFunc<FSharpOption<int>, Unit> setF, Fun.Result.LoadingState<LocationNode> place)
            {
                this.processApi = processApi;
                Translator = translator;
                this.hasAllWriteRight = hasAllWriteRight;
                this.setF = setF;
                this.place = place;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component itself takes sequence number index. The attributes start at
                // index+1 further down.
                builder.OpenComponent<MudAutocomplete<FSharpOption<LocationNode>>>(index);

                FSharpOption<LocationNode> selected;

                // Reloading still shows the previously loaded node, so the box does not blank out
                // during a refresh. Every other state gives null, which is None.
                switch (place)
                {
                    case Fun.Result.LoadingState<LocationNode>.Loaded loaded:
                        selected = FSharpOption<LocationNode>.Some(loaded.Item);
                        break;
                    case Fun.Result.LoadingState<LocationNode>.Reloading reloading:
                        selected = FSharpOption<LocationNode>.Some(reloading.Item);
                        break;
                    default:
                        selected = null;
                        break;
                }

                // Each fragment below wraps the one before it, so the last-built fragment,
                // attributes, drives the whole chain.
                AttrRenderFragment withValue = new AttrRenderFragment(new OptionalItemValueAttr(selected).Invoke);

                AttrRenderFragment withValueChanged = new AttrRenderFragment(new SelectedIdChangedFragment(setF, withValue).Invoke);

                string searchTip = Translator.tran("Domain.Duplicate.DefaultPlaceSearchTip", Array.Empty<object>());

                AttrRenderFragment withPlaceholder = new AttrRenderFragment(new PlaceholderAttrFragment(withValueChanged, searchTip).Invoke);

                AttrRenderFragment withMargin = new AttrRenderFragment(new MarginAttrDecorator(withPlaceholder).Invoke);

                AttrRenderFragment withVariant = new AttrRenderFragment(new VariantAttrFragment(withMargin).Invoke);

                AttrRenderFragment withClearable = new AttrRenderFragment(new ClearableAttrFragment(withVariant).Invoke);

                // Read-only is the inverse of the write right, so users without it can see the
                // place but not change or clear it.
                bool isReadOnly = !hasAllWriteRight;

                AttrRenderFragment withReadOnly = new AttrRenderFragment(new ReadOnlyAttrFragment(withClearable, isReadOnly).Invoke);

                AttrRenderFragment withClearButton = new AttrRenderFragment(new ClearButtonAttribute(setF, withReadOnly).Invoke);

                Func<string, Task<IEnumerable<FSharpOption<LocationNode>>>> search = new Func<string, Task<IEnumerable<FSharpOption<LocationNode>>>>(new ProcessApiSearch(processApi).Invoke);

                AttrRenderFragment withSearch = new AttrRenderFragment(new SearchFuncAttribute(search).Invoke);

                // The clear button chain and the search attribute are joined, with the search
                // attribute taking the sequence number that follows the clear button.
                AttrRenderFragment attributes = new AttrRenderFragment(new ChainedRenderFragment(withClearButton, withSearch).Invoke);

                FSharpFunc<FSharpOption<string>, string> orEmpty = new DefaultStringOption(string.Empty);

                FSharpFunc<FSharpOption<LocationNode>, string> toLabel = new OptionToStringAdapter(orEmpty);

                Func<FSharpOption<LocationNode>, string> toStringFunc = new Func<FSharpOption<LocationNode>, string>(new ToStringInvoker(toLabel).Invoke);

                // If index is 0, the component sits at 0 and the attributes start at 1. If they
                // return 11, ToStringFunc goes at 11 and 12 is returned to the caller.
                int next = attributes.Invoke(comp, builder, index + 1);

                builder.AddAttribute(next, "ToStringFunc", (object)toStringFunc);

                // Every attribute has to be added before CloseComponent. Adding one after it would
                // attach it to the wrong frame.
                builder.CloseComponent();

                return next + 1;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LoadingRegionRenderer
        {
            public Fun.Result.LoadingState<LocationNode> place;

            public LoadingRegionRenderer(Fun.Result.LoadingState<LocationNode> place)
            {
                this.place = place;
            }

            /// <summary>
            /// The region gives the loader its own sequence-number scope, so it can start at 0
            /// without clashing with the surrounding numbers.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);

                // The linear loader appears only while the first load or a reload is running.
                // Loaded and other states leave the region empty.
                if (place.IsLoading || place.IsReloading)
                {
                    LanriNor.Client.Share.Loader.linearLoader.Invoke(comp, builder, 0);
                }

                builder.CloseRegion();

                // The region takes one slot in the outer sequence whether or not the loader
                // rendered, which keeps the numbers after it stable.
                return sequence + 1;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChainedNodeRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment render1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment render2;

            public ChainedNodeRenderFragment(Fun.Blazor.NodeRenderFragment render1, Fun.Blazor.NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            /// <summary>
            /// Same chaining rule as ChainedRenderFragment, applied to node fragments: the second
            /// one continues from the first one's returned sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }

        [Serializable]
        internal sealed partial class NodeRenderFragmentWrapper : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            /// <summary>
            /// The fragment captured when the wrapper is built, held for the wrapper's Invoke.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render1;

            [DebuggerNonUserCode]
            internal NodeRenderFragmentWrapper(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }
        }
    }
}
