// Stands in for Fun.OData.Query (not served here): the filter builders (DslCE). A filter is a
// FilterCombinator, a function that appends its clauses to a StringBuilder, each clause prefixed
// by the builder's operator (" and " / " or "); Run/ToQuery build the text and drop the leading
// operator, so "x eq 1 and y ne 'a'" comes out. Written from the repository's call sites.
using System;
using System.Globalization;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Fun.OData.Query.DslCE
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Internal
    {
        public delegate StringBuilder FilterCombinator(StringBuilder sb);

        /// <summary>Adds nothing.</summary>
        public static FilterCombinator emptyFilterCombinator { get; } = sb => sb;

        /// <summary>Builds the text of a combinator and drops the operator in front of its first clause.</summary>
        internal static string Build(string op, FilterCombinator combinator)
        {
            string text = combinator.Invoke(new StringBuilder()).ToString();
            return text.StartsWith(op, StringComparison.Ordinal) ? text.Substring(op.Length) : text;
        }

        /// <summary>A value as an OData literal (strings quoted, dates in ISO form, escaped for a URL).</summary>
        internal static string Literal(object value)
        {
            switch (value)
            {
                case null: return "null";
                case string s: return "'" + Uri.EscapeDataString(s.Replace("'", "''")) + "'";
                case char c: return "'" + Uri.EscapeDataString(c == '\'' ? "''" : c.ToString()) + "'";
                case bool b: return b ? "true" : "false";
                case DateTime d: return Uri.EscapeDataString(new DateTimeOffset(d).ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture));
                case DateTimeOffset o: return Uri.EscapeDataString(o.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture));
                case Guid g: return g.ToString("D");
                case Enum en: return Convert.ToInt64(en, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                case double dbl: return dbl.ToString("R", CultureInfo.InvariantCulture);
                case float f: return f.ToString("R", CultureInfo.InvariantCulture);
                case IFormattable n: return n.ToString(null, CultureInfo.InvariantCulture);
            }
            var type = value.GetType();
            // Some x of an F# option compares with x
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(FSharpOption<>))
                return Literal(type.GetProperty("Value").GetValue(value));
            return value.ToString();
        }
    }

    /// <summary>Writes comparison clauses joined by Operator.</summary>
    [Serializable]
    public class ODataFilterBuilder<T>
    {
        public ODataFilterBuilder(string op)
        {
            Operator = op;
        }

        /// <summary>Written before each clause (" and " or " or ").</summary>
        public string Operator { get; }

        private Internal.FilterCombinator Compare(Internal.FilterCombinator combinator, string name, string op, object value) =>
            sb => combinator.Invoke(sb).Append(Operator).Append(name).Append(op).Append(Internal.Literal(value));

        public Internal.FilterCombinator EQ(Internal.FilterCombinator combinator, string name, object value) => Compare(combinator, name, " eq ", value);
        public Internal.FilterCombinator NE(Internal.FilterCombinator combinator, string name, object value) => Compare(combinator, name, " ne ", value);
        public Internal.FilterCombinator LE(Internal.FilterCombinator combinator, string name, object value) => Compare(combinator, name, " le ", value);
        public Internal.FilterCombinator GE(Internal.FilterCombinator combinator, string name, object value) => Compare(combinator, name, " ge ", value);
    }

    [Serializable]
    public class ODataAndFilterBuilder<T> : ODataFilterBuilder<T>
    {
        public ODataAndFilterBuilder() : base(" and ")
        {
        }
    }

    [Serializable]
    public class ODataOrFilterBuilder<T> : ODataFilterBuilder<T>
    {
        public ODataOrFilterBuilder() : base(" or ")
        {
        }
    }

    /// <summary>An "and" filter; Run gives its $filter text.</summary>
    [Serializable]
    public class OdataAndQuery<T> : ODataAndFilterBuilder<T>
    {
        public string Run(Internal.FilterCombinator combinator) => Internal.Build(Operator, combinator);
    }

    /// <summary>An "or" filter; Run gives its $filter text.</summary>
    [Serializable]
    public class OdataOrQuery<T> : ODataOrFilterBuilder<T>
    {
        public string Run(Internal.FilterCombinator combinator) => Internal.Build(Operator, combinator);
    }

    /// <summary>A filter group with its operator; ToQuery gives its text (empty when it wrote nothing).</summary>
    [Serializable]
    public class ODataFilterContext<T>
    {
        private readonly string op;
        private readonly Internal.FilterCombinator combinator;

        public ODataFilterContext(string op, Internal.FilterCombinator combinator)
        {
            this.op = op;
            this.combinator = combinator;
        }

        public string ToQuery() => Internal.Build(op, combinator);
    }

    /// <summary>The query options of a request for T; ToQuery gives their OData text ("" when none).</summary>
    [Serializable]
    public class ODataQueryContext<T>
    {
        public ODataQueryContext() : this(FSharpList<Query>.Empty)
        {
        }

        public ODataQueryContext(FSharpList<Query> queries)
        {
            Queries = queries;
        }

        public FSharpList<Query> Queries { get; }

        public string ToQuery() => QueryModule.toQueryString(Queries);
    }

    /// <summary>The builder that query contexts for T are written with.</summary>
    [Serializable]
    public class ODataQueryBuilder<T>
    {
    }
}
