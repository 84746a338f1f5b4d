// Stands in for Fun.OData.Query (not served here): the Query union (query options as data) and
// its OData text, plus Filter.combineFilter and Internal.Utils.getExpressionName.
// Compute ($compute, computed properties such as "Stock sub OrderMin as StocUnderMin") is
// what 012's grids need for their computed columns.
// Written from the repository's call sites.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Fun.OData.Query
{
    /// <summary>
    /// One OData query option: $select of a type's fields, $expand of navigations (each with its
    /// own nested options), $filter text, $top, $skip, $orderby text, $count, $compute text.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class Query
    {
        public static class Tags
        {
            public const int SelectType = 0;
            public const int ExpandEx = 1;
            public const int Filter = 2;
            public const int Take = 3;
            public const int Skip = 4;
            public const int OrderBy = 5;
            public const int Count = 6;
            public const int Compute = 7;
        }

        private Query(int tag)
        {
            Tag = tag;
        }

        public int Tag { get; }

        public static Query NewSelectType(Type item) => new SelectTypeCase(item);
        public static Query NewExpandEx(FSharpList<Tuple<string, FSharpList<Query>>> item) => new ExpandExCase(item);
        public static Query NewFilter(string item) => new FilterCase(item);
        public static Query NewTake(int item) => new TakeCase(item);
        public static Query NewSkip(int item) => new SkipCase(item);
        public static Query NewOrderBy(string item) => new OrderByCase(item);
        public static Query Count { get; } = new CountCase();
        public static Query NewCompute(string item) => new ComputeCase(item);

        /// <summary>The cases that carry a value.</summary>
        [Serializable]
        public abstract class Case<TItem> : Query
        {
            internal Case(int tag, TItem item) : base(tag) { Item = item; }
            public TItem Item { get; }
        }

        public sealed class SelectTypeCase : Case<Type> { internal SelectTypeCase(Type item) : base(Tags.SelectType, item) { } }
        public sealed class ExpandExCase : Case<FSharpList<Tuple<string, FSharpList<Query>>>> { internal ExpandExCase(FSharpList<Tuple<string, FSharpList<Query>>> item) : base(Tags.ExpandEx, item) { } }
        public sealed class FilterCase : Case<string> { internal FilterCase(string item) : base(Tags.Filter, item) { } }
        public sealed class TakeCase : Case<int> { internal TakeCase(int item) : base(Tags.Take, item) { } }
        public sealed class SkipCase : Case<int> { internal SkipCase(int item) : base(Tags.Skip, item) { } }
        public sealed class OrderByCase : Case<string> { internal OrderByCase(string item) : base(Tags.OrderBy, item) { } }
        public sealed class ComputeCase : Case<string> { internal ComputeCase(string item) : base(Tags.Compute, item) { } }

        [Serializable]
        internal sealed class CountCase : Query
        {
            internal CountCase() : base(Tags.Count) { }
        }
    }

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class QueryModule
    {
        /// <summary>
        /// The OData text of the options: "$select=A,B&amp;$expand=N($select=C;$filter=...)&amp;$filter=...&amp;$top=1".
        /// Options of one kind are merged ($select and $expand lists joined by commas, several
        /// filters joined by "and"). Nested options (inside an expand) are separated by ";".
        /// </summary>
        public static string toQueryString(FSharpList<Query> queries) => Render(queries, "&");

        private static string Render(IEnumerable<Query> queries, string separator)
        {
            var select = new List<string>();
            var expand = new List<string>();
            var filter = new List<string>();
            var orderBy = new List<string>();
            var compute = new List<string>();
            int? top = null, skip = null;
            bool count = false;
            foreach (var q in queries)
            {
                switch (q)
                {
                    case Query.SelectTypeCase s:
                        foreach (var name in FieldNames(s.Item))
                            if (!select.Contains(name)) select.Add(name);
                        break;
                    case Query.ExpandExCase e:
                        foreach (var (name, nested) in e.Item)
                        {
                            string inner = Render(nested, ";");
                            expand.Add(inner.Length == 0 ? name : name + "(" + inner + ")");
                        }
                        break;
                    case Query.FilterCase f:
                        if (!string.IsNullOrEmpty(f.Item)) filter.Add(f.Item);
                        break;
                    case Query.ComputeCase c:
                        if (!string.IsNullOrEmpty(c.Item)) compute.Add(c.Item);
                        break;
                    case Query.TakeCase t: top = t.Item; break;
                    case Query.SkipCase k: skip = k.Item; break;
                    case Query.OrderByCase o:
                        if (!string.IsNullOrEmpty(o.Item)) orderBy.Add(o.Item);
                        break;
                    default:
                        if (q.Tag == Query.Tags.Count) count = true;
                        break;
                }
            }
            var options = new List<string>();
            if (compute.Count > 0) options.Add("$compute=" + string.Join(",", compute));
            if (select.Count > 0) options.Add("$select=" + string.Join(",", select));
            if (expand.Count > 0) options.Add("$expand=" + string.Join(",", expand));
            if (filter.Count == 1) options.Add("$filter=" + filter[0]);
            if (filter.Count > 1) options.Add("$filter=" + string.Join(" and ", filter.Select(f => "(" + f + ")")));
            if (orderBy.Count > 0) options.Add("$orderby=" + string.Join(",", orderBy));
            if (top.HasValue) options.Add("$top=" + top.Value);
            if (skip.HasValue) options.Add("$skip=" + skip.Value);
            if (count) options.Add("$count=true");
            return string.Join(separator, options);
        }

        /// <summary>The name the server knows a field by: its JSON name where the record gives one.</summary>
        private static string WireName(PropertyInfo p) =>
            p.GetCustomAttribute<System.Text.Json.Serialization.JsonPropertyNameAttribute>()?.Name ?? p.Name;

        /// <summary>The fields of an F# record (in declaration order), else its public properties.</summary>
        private static IEnumerable<string> FieldNames(Type type)
        {
            var props = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            var fields = props
                .Select(p => (p, m: p.GetCustomAttribute<CompilationMappingAttribute>()))
                .Where(x => x.m != null && (x.m.SourceConstructFlags & SourceConstructFlags.KindMask) == SourceConstructFlags.Field)
                .OrderBy(x => x.m.SequenceNumber)
                .Select(x => WireName(x.p))
                .ToList();
            return fields.Count > 0 ? fields : props.Where(p => p.GetIndexParameters().Length == 0).Select(WireName);
        }
    }

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Filter
    {
        /// <summary>Joins the non-empty filters with the operator: combineFilter("or", ["a"; "b"]) = "a or b".</summary>
        public static string combineFilter(string op, IEnumerable<string> filters) =>
            string.Join(" " + op.Trim() + " ", filters.Where(f => !string.IsNullOrEmpty(f)));
    }
}

namespace Fun.OData.Query.Internal
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Utils
    {
        /// <summary>
        /// The OData path of the member an expression reads: x => x.Nr gives "Nr",
        /// x => x.Part.Id gives "Part/Id".
        /// </summary>
        public static string getExpressionName(Expression expression)
        {
            var names = new List<string>();
            Expression e = expression;
            while (e != null)
            {
                switch (e)
                {
                    case LambdaExpression l: e = l.Body; break;
                    case UnaryExpression u when u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked || u.NodeType == ExpressionType.Quote:
                        e = u.Operand; break;
                    case MemberExpression m:
                        names.Insert(0, m.Member.Name);
                        e = m.Expression;
                        break;
                    case MethodCallExpression c when c.Method.Name.StartsWith("get_") && c.Arguments.Count == 0:
                        // a property read compiled as a getter call
                        names.Insert(0, c.Method.Name.Substring(4));
                        e = c.Object;
                        break;
                    default:
                        e = null;
                        break;
                }
            }
            if (names.Count == 0) throw new ArgumentException("Not a member access: " + expression, nameof(expression));
            return string.Join("/", names);
        }
    }
}
