using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using LanriNor.Share.Tool;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Components
{
  // The tool-list editor's writes (lost with the detail's save and delete): the server's tool-list
  // routes.
  public partial class ToolApi
  {
    /// <summary>A new tool list; the server answers with its number.</summary>
    public Task<FSharpResult<int, HttpError>> CreateToolList(ToolListCuo toolList) =>
      this.http.Post<ToolListCuo, int>("/api/v1/ToolLists", toolList, null, null);

    /// <summary>A known tool list changed; the server answers with its number.</summary>
    public Task<FSharpResult<int, HttpError>> UpdateToolList(ToolListCuo toolList) =>
      this.http.Put<ToolListCuo, int>("/api/v1/ToolLists", toolList, null, null);

    public Task<FSharpResult<Unit, HttpError>> DeleteToolList(int toolListNr) =>
      this.http.Delete($"/api/v1/ToolLists/{toolListNr}", null, null);
  }
}
