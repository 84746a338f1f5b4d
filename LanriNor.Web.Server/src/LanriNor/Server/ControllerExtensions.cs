using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.FSharp.Core;

namespace LanriNor.Server
{
    /// <summary>
    /// Helpers shared by the API controllers and the MediatR handlers: OData query options applied
    /// to an EF query, the error type handlers return, and the mapping of results to responses.
    /// Callers reach it as LanriNor.Server.ControllerExtensions (the one definition).
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class ControllerExtensions
    {
        /// <summary>
        /// A page of an OData query: the rows and, when $count=true was asked, the total count
        /// after $filter (before $skip/$top). The client reads it as ODataResult&lt;T&gt;.
        /// </summary>
        [Serializable]
        public sealed class ODataResult
        {
            [JsonPropertyName("value")]
            public IEnumerable Value { get; }

            [JsonPropertyName("@odata.count")]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public long? Count { get; }

            public ODataResult(IEnumerable value, long? count)
            {
                Value = value;
                Count = count;
            }
        }

        /// <summary>
        /// Settings a caller may change for one query. A PageSize above 0 caps the rows returned;
        /// 0 or less returns every row the query options ask for.
        /// </summary>
        public sealed class ODataConfig
        {
            public int PageSize { get; set; }
        }

        /// <summary>The error a handler returns; Error400 answers 400 with its message.</summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class ResponseError<T>
        {
            internal ResponseError() { }

            public static ResponseError<T> NewError400(T item) => new Error400(item);

            public bool IsError400 => this is Error400;

            public sealed class Error400 : ResponseError<T>
            {
                internal Error400(T item) { Item = item; }

                public T Item { get; }

                public override bool Equals(object obj) => obj is Error400 e && EqualityComparer<T>.Default.Equals(Item, e.Item);

                public override int GetHashCode() => Item == null ? 0 : Item.GetHashCode();
            }

            public override string ToString() => this is Error400 e ? "Error400 " + e.Item : "ResponseError";
        }

        [CompilationMapping(SourceConstructFlags.Module)]
        public static class ResponseError
        {
            /// <summary>
            /// A 400 error with the message; the request that failed is written to the log beside it.
            /// </summary>
            public static ResponseError<string> create(string message, object request)
            {
                Serilog.Log.Logger.Warning("{message}: {@request}", message, request);
                return ResponseError<string>.NewError400(message);
            }
        }

        internal static ODataQuerySettings MakeSettings(Action<ODataConfig> config)
        {
            var c = new ODataConfig();
            config?.Invoke(c);
            var settings = new ODataQuerySettings { EnsureStableOrdering = false };
            if (c.PageSize > 0)
                settings.PageSize = c.PageSize;
            return settings;
        }

        /// <summary>Applies $filter, $orderby, $skip, $top, $select and $count to the query.</summary>
        public static ODataResult cnv<T>(ODataQueryOptions<T> options, IQueryable<T> query, Action<ODataConfig> config = null)
        {
            var settings = MakeSettings(config);
            long? count = null;
            if (options.Count != null && options.Count.Value)
            {
                var filtered = options.Filter == null ? query : (IQueryable<T>)options.Filter.ApplyTo(query, settings);
                count = filtered.LongCount();
            }
            var result = options.ApplyTo(query, settings);
            var rows = new List<object>();
            foreach (var row in result)
                rows.Add(row);
            return new ODataResult(rows, count);
        }

        public static ODataResult ApplyOData<T>(ODataQueryOptions<T> options, IQueryable<T> query, Action<ODataConfig> config = null)
            => cnv(options, query, config);

        /// <summary>
        /// For a query narrowed to one row: 200 with the row after the query options, else 404.
        /// </summary>
        public static IActionResult ApplyODataSingle<T>(ODataQueryOptions<T> options, IQueryable<T> query, Action<ODataConfig> config = null)
        {
            var result = options.ApplyTo(query, MakeSettings(config));
            foreach (var row in result)
                return new OkObjectResult(row);
            return new NotFoundResult();
        }

        internal static IActionResult ToActionResult<T>(ControllerBase controller, T value)
            => value == null || value is Unit ? controller.Ok() : controller.Ok(value);

        /// <summary>Ok answers 200 with the value; a ResponseError answers its status with the message.</summary>
        public static async Task<IActionResult> ErrorToActionResult<T>(ControllerBase controller, Task<FSharpResult<T, ResponseError<string>>> task)
        {
            var result = await task;
            if (result.IsOk)
                return ToActionResult(controller, result.ResultValue);
            return result.ErrorValue switch
            {
                ResponseError<string>.Error400 e => controller.BadRequest(e.Item),
                var e => controller.BadRequest(e.ToString()),
            };
        }

        /// <summary>Ok answers 200 with the value; an error message answers 400.</summary>
        public static async Task<IActionResult> ResultToActionResult<T>(ControllerBase controller, Task<FSharpResult<T, string>> task)
        {
            var result = await task;
            return result.IsOk ? ToActionResult(controller, result.ResultValue) : controller.BadRequest(result.ErrorValue);
        }
    }

    /// <summary>
    /// The same helpers called as extensions (options.ApplyOData(query), this.ErrorToActionResult(task)).
    /// </summary>
    public static class ControllerExtensionMethods
    {
        public static ControllerExtensions.ODataResult ApplyOData<T>(this ODataQueryOptions<T> options, IQueryable<T> query, Action<ControllerExtensions.ODataConfig> config = null)
            => ControllerExtensions.cnv(options, query, config);

        public static IActionResult ApplyODataSingle<T>(this ODataQueryOptions<T> options, IQueryable<T> query, Action<ControllerExtensions.ODataConfig> config = null)
            => ControllerExtensions.ApplyODataSingle(options, query, config);

        public static Task<IActionResult> ErrorToActionResult<T>(this ControllerBase controller, Task<FSharpResult<T, ControllerExtensions.ResponseError<string>>> task)
            => ControllerExtensions.ErrorToActionResult(controller, task);
    }
}
