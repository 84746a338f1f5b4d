namespace LanriNor.Share.CNC
{
    /// <summary>
    /// What a user does with a CNC object file. The values are the numbers of the verbs
    /// (Data.NcobjectVerbs.Nr) that CNCPermissionService looks up in a role's object-type verbs, so
    /// the stored verbs must carry these numbers.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    [global::System.Serializable]
    public enum NCObjectAction
    {
        Read = 1,
        Write = 2,
        Delete = 3,
        Create = 4
    }
}
