using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components
{
    /// <summary>
    /// The OData services hooks module that 012's Common.cs opens (missing from the first commit).
    /// No caller reaches any member of it: the OData readers the parts use stand in
    /// Hooks_AppBasic and the API classes, so the module holds nothing.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Hooks_ODataServices
    {
    }
}
