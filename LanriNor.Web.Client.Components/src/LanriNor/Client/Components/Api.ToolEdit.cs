using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using LanriNor.Share.Tool;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Components
{
  // The tool editor's writes (lost with the form's save and delete): the server's tool routes.
  public partial class ToolApi
  {
    /// <summary>A new tool; the server answers with its number.</summary>
    public Task<FSharpResult<int, HttpError>> CreateTool(ToolCuo tool) =>
      this.http.Post<ToolCuo, int>("/api/v1/Tools", tool, null, null);

    /// <summary>A known tool changed; the server answers with its number.</summary>
    public Task<FSharpResult<int, HttpError>> UpdateTool(ToolCuo tool) =>
      this.http.Put<ToolCuo, int>("/api/v1/Tools", tool, null, null);

    public Task<FSharpResult<Unit, HttpError>> DeleteTool(string toolNr) =>
      this.http.Delete($"/api/v1/Tools/{toolNr}", null, null);
  }
}
