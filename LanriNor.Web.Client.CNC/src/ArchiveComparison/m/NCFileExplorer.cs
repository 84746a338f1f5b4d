using Microsoft.FSharp.Core;

namespace ArchiveComparison.m.Client.CNC.CNCArchiveManager;

/// <summary>
/// The module values NCFileExplorer reads (its makeFileSrc and PreviewSource): a file's content
/// on the server by its number, which the viewers show.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class NCFileExplorer
{
    public static FSharpFunc<int, string> ContentUrlBuilder { get; } = FuncConvert.FromFunc<int, string>(nr => $"/api/v1/NCFiles/{nr}/Content");

    public static FSharpFunc<int, string> ContentUrlFormat { get; } = ContentUrlBuilder;
}
