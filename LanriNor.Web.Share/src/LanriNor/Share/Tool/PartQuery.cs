namespace LanriNor.Share.Tool
{
    /// <summary>
    /// The query-string options of GET Parts ([FromQuery] beside the OData options). The endpoint
    /// reads none of them yet, so the record has no fields.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CLIMutable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class PartQuery
    {
    }
}
