/*
 * Removes from an OpenAPI operation every parameter whose API description shouldIgnore selects,
 * matching by name.
 */
using System.Linq;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Microsoft.Extensions.DependencyInjection
{
    /// The applying half: drops the parameters that shouldIgnore marks from each operation.
    public partial class OpenApiOperationIgnoreFilter
    {
        public void Apply(OpenApiOperation operation, OperationFilterContext context)
        {
            if (operation.Parameters == null)
                return;
            var ignored = context.ApiDescription.ParameterDescriptions.Where(shouldIgnore).Select(p => p.Name).ToHashSet();
            // ToList copies the matches first, so removing from Parameters does not disturb the
            // enumeration.
            foreach (var p in operation.Parameters.Where(p => ignored.Contains(p.Name)).ToList())
                operation.Parameters.Remove(p);
        }
    }
}
