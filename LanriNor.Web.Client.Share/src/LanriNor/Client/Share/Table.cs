/*
 * Holds the grid and table helpers used by the pages: two records for a grid's filter and saved
 * state, a column type whose Field names the server property, a builder that adds a MudTable's
 * header and rows, and the OData filter text of a grid. ToODataFilter walks the grid's filter
 * definitions, reads each column's PropertyName, which DynamicColumn sets from Field, and asks
 * toClause for an OData clause. toClause picks the clause shape by operator and gets the value's
 * text from literal. WithColumns and cell work apart from the filter path and share only the
 * column list they are given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Fun.OData.Query.DslCE;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Share
{
    /// <summary>
    /// The table module (missing from the first commit; written from its callers in 003, 006 and
    /// 012): a table's columns, the grid column that names its server field, and the grid's column
    /// filters as OData text.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Table
    {
        /// <summary>One column filter of a grid: the field, the MudBlazor filter operator and the value.</summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class DataGridFilterState(string field, string @operator, object value) : IEquatable<DataGridFilterState>
        {
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string Field { get; } = field;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string Operator { get; } = @operator;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public object Value { get; } = value;

            /// <summary>
            /// Value is compared with object.Equals, so boxed values match by content, e.g. two
            /// boxed 5s are equal; a null argument gives false.
            /// </summary>
            public bool Equals(DataGridFilterState obj) => obj != null && Field == obj.Field && Operator == obj.Operator && Equals(Value, obj.Value);

            public override bool Equals(object obj) => Equals(obj as DataGridFilterState);

            /// <summary>
            /// Combines the same three members Equals compares, so equal filters hash alike.
            /// </summary>
            public override int GetHashCode() => HashCode.Combine(Field, Operator, Value);
        }

        /// <summary>
        /// The state a grid starts from (and is saved as): page, page size, sorts (field,
        /// descending), column filters, column widths, the page's own filter, and whether the
        /// columns filter and sort.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class DataGridState<TFilter>(int page, int pageSize, FSharpList<Tuple<string, bool>> sortDefinitions, FSharpList<DataGridFilterState> filterDefinitions, FSharpMap<string, string> sizeStates, FSharpOption<TFilter> extraFilter, bool filterable, bool sortable)
        {
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int Page { get; } = page;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int PageSize { get; } = pageSize;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public FSharpList<Tuple<string, bool>> SortDefinitions { get; } = sortDefinitions;

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public FSharpList<DataGridFilterState> FilterDefinitions { get; } = filterDefinitions;

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public FSharpMap<string, string> SizeStates { get; } = sizeStates;

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public FSharpOption<TFilter> ExtraFilter { get; } = extraFilter;

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public bool Filterable { get; } = filterable;

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public bool Sortable { get; } = sortable;

            /// <summary>The first page of 20 rows, nothing sorted or filtered, columns filter and sort.</summary>
            public static DataGridState<TFilter> DefaultValue { get; } =
                new DataGridState<TFilter>(0, 20, FSharpList<Tuple<string, bool>>.Empty, FSharpList<DataGridFilterState>.Empty, MapModule.Empty<string, string>(), null, true, true);
        }

        /// <summary>A template column whose Field is the property the server sorts and filters by.</summary>
        public class DynamicColumn<T> : TemplateColumn<T>
        {
            [Parameter]
            public string Field { get; set; }

            /// <summary>
            /// ToODataFilter reads PropertyName as the OData field, so a column with a null or
            /// empty Field adds no clause to the filter.
            /// </summary>
            public override string PropertyName => Field;
        }

        /// <summary>
        /// A MudTable's settings, then its columns: each column's header in HeaderContent and its
        /// cell for the row item in RowTemplate. The builder only names the table's item type.
        /// </summary>
        public static AttrRenderFragment WithColumns<T>(object tableBuilder, AttrRenderFragment settings, IEnumerable<Tuple<NodeRenderFragment, FSharpFunc<T, NodeRenderFragment>>> columns)
        {
            // Copied once, because the header and every row loop over the columns again on each
            // render.
            var cols = columns.ToList();
            return (comp, builder, index) =>
            {
                // settings returns the next free sequence number; the header and row attributes
                // take that number and the one after, and next + 2 is returned so any later
                // attributes follow them.
                int next = settings.Invoke(comp, builder, index);
                builder.AddAttribute(next, "HeaderContent", (RenderFragment)(tb =>
                {
                    foreach (var col in cols)
                        cell<MudTh>(tb, col.Item1, comp);
                }));
                // Called once per row item, so each column's cell function runs once for every
                // row.
                builder.AddAttribute(next + 1, "RowTemplate", (RenderFragment<T>)(item => tb =>
                {
                    foreach (var col in cols)
                        cell<MudTd>(tb, col.Item2.Invoke(item), comp);
                }));
                return next + 2;
            };
        }

        /// <summary>
        /// Each cell gets its own child fragment, so the sequence numbers 0 and 1 only need to be
        /// unique inside it, and the content starts again at index 0.
        /// </summary>
        static void cell<TCell>(RenderTreeBuilder tb, NodeRenderFragment content, IComponent comp) where TCell : IComponent
        {
            tb.OpenComponent<TCell>(0);
            tb.AddAttribute(1, "ChildContent", (RenderFragment)(b => content.Invoke(comp, b, 0)));
            tb.CloseComponent();
        }

        /// <summary>
        /// The grid's column filters joined with "and" (one clause per filter with a value, or an
        /// empty/not-empty test); itemFilter drops filters, filterListGetter rewrites a clause (for
        /// a field that is a list).
        /// </summary>
        public static ODataFilterContext<TQuery> ToODataFilter<T, TQuery>(GridState<T> state, FSharpOption<FSharpFunc<IFilterDefinition<T>, FSharpFunc<string, string>>> filterListGetter, FSharpOption<FSharpFunc<IFilterDefinition<T>, bool>> itemFilter)
        {
            // Clauses are built now from the state as it is at this call; the appender below only
            // writes out this list.
            var clauses = new List<string>();
            foreach (var definition in state.FilterDefinitions)
            {
                // A definition for which itemFilter returns false is left out entirely, before its
                // clause is built.
                if (itemFilter != null && !itemFilter.Value.Invoke(definition))
                    continue;
                // Dots become slashes for OData property paths, e.g. "Site.Name" becomes
                // "Site/Name"; a definition without a column or field name is skipped.
                var field = definition.Column?.PropertyName;
                var clause = string.IsNullOrEmpty(field) ? null : toClause(field.Replace('.', '/'), definition.Operator, definition.Value);
                if (clause == null)
                    continue;
                // filterListGetter gets the definition and returns a function that rewrites the
                // finished clause.
                clauses.Add(filterListGetter == null ? clause : filterListGetter.Value.Invoke(definition).Invoke(clause));
            }
            // The appender writes " and " before every clause, e.g. two clauses A and B give " and
            // A and B"; with no clauses it leaves the builder unchanged.
            return new ODataFilterContext<TQuery>(" and ", new Internal.FilterCombinator(sb =>
            {
                foreach (var clause in clauses)
                    sb.Append(" and ").Append(clause);
                return sb;
            }));
        }

        static string toClause(string field, string op, object value)
        {
            // Empty and NotEmpty are tested before the null-value check because they need no
            // value; each one also covers both null and the empty string.
            switch (op)
            {
                case FilterOperator.String.Empty:
                    return $"({field} eq null or {field} eq '')";
                case FilterOperator.String.NotEmpty:
                    return $"({field} ne null and {field} ne '')";
            }
            // Every other operator needs a value, so a filter whose value is still null adds no
            // clause.
            if (value == null)
                return null;
            // The literal is formatted once and then used by whichever operator matches.
            var v = literal(value);
            switch (op)
            {
                case FilterOperator.String.Contains: return $"contains({field}, {v})";
                case FilterOperator.String.NotContains: return $"not contains({field}, {v})";
                case FilterOperator.String.StartsWith: return $"startswith({field}, {v})";
                case FilterOperator.String.EndsWith: return $"endswith({field}, {v})";
                case FilterOperator.String.Equal:
                case FilterOperator.Number.Equal:
                case FilterOperator.Enum.Is:
                    return $"{field} eq {v}";
                case FilterOperator.String.NotEqual:
                case FilterOperator.Number.NotEqual:
                case FilterOperator.Enum.IsNot:
                    return $"{field} ne {v}";
                case FilterOperator.Number.GreaterThan:
                case FilterOperator.DateTime.After:
                    return $"{field} gt {v}";
                case FilterOperator.Number.GreaterThanOrEqual:
                case FilterOperator.DateTime.OnOrAfter:
                    return $"{field} ge {v}";
                case FilterOperator.Number.LessThan:
                case FilterOperator.DateTime.Before:
                    return $"{field} lt {v}";
                case FilterOperator.Number.LessThanOrEqual:
                case FilterOperator.DateTime.OnOrBefore:
                    return $"{field} le {v}";
                // An operator not listed here gives null, and the caller skips that filter.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Strings have their quotes doubled, are URI-escaped and are then wrapped in quotes, e.g.
        /// "a b" gives 'a%20b'. A DateTime is given its offset and ISO format, then escaped. An
        /// enum becomes its underlying integer, e.g. a member with value 2 gives 2. Other
        /// formattable values use the invariant culture, so 1.5 stays "1.5" on any locale. Anything
        /// else is quoted as its escaped ToString.
        /// </summary>
        static string literal(object value) => value switch
        {
            string s => "'" + System.Uri.EscapeDataString(s.Replace("'", "''")) + "'",
            bool b => b ? "true" : "false",
            System.DateTime d => System.Uri.EscapeDataString(new System.DateTimeOffset(d).ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture)),
            System.Enum e => System.Convert.ToInt64(e, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture),
            System.IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => "'" + System.Uri.EscapeDataString(value.ToString()) + "'",
        };
    }
}
