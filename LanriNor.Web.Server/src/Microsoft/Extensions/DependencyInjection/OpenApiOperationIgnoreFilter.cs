/*
 * Decides whether an API parameter should be left out of the generated OpenAPI operation, using
 * ModelMetadataFilter rules.
 */
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.AspNetCore.Mvc.ModelBinding.Metadata;
using StateMachines;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Microsoft.Extensions.DependencyInjection
{
    /// Provides additional functionality to filter properties / parameters from OpenAPI
    public partial class OpenApiOperationIgnoreFilter : IOperationFilter
    {
        /// Checks, if property or parameter should be ignored
        internal bool shouldIgnore(ApiParameterDescription parameterDescription)
        {
            // Only DefaultModelMetadata can be checked, so any other metadata keeps the parameter.
            if (parameterDescription.ModelMetadata is DefaultModelMetadata metadata)
            {
                // The property rule is checked first. If either rule matches, the parameter is
                // ignored, and both checks receive null as their second argument.
                if (ModelMetadataFilter.IsIgnoredProperty(metadata, null))
                {
                    return true;
                }

                return ModelMetadataFilter.IsIgnoredParameter(metadata, null);
            }

            return false;
        }
    }
}
