namespace StateMachines;

using System.Linq;
using System.Text.Json.Serialization;
using System.Threading;
using Microsoft.AspNetCore.Mvc.ModelBinding.Metadata;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.FSharp.Core;

/// <summary>
/// What the OpenAPI filter leaves out: properties marked [JsonIgnore], and parameters the
/// framework binds itself (OData query options and their parts, cancellation tokens).
/// </summary>
internal static class ModelMetadataFilter {
  internal static bool IsIgnoredProperty(DefaultModelMetadata metadata, Unit unitVar) =>
    metadata.Attributes.PropertyAttributes != null && metadata.Attributes.PropertyAttributes.OfType<JsonIgnoreAttribute>().Any();

  internal static bool IsIgnoredParameter(DefaultModelMetadata metadata, Unit unitVar) =>
    typeof(ODataQueryOptions).IsAssignableFrom(metadata.ModelType)
    || (metadata.ContainerType != null && typeof(ODataQueryOptions).IsAssignableFrom(metadata.ContainerType))
    || metadata.ModelType == typeof(CancellationToken);
}
