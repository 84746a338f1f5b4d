using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Fun.OData.Query;
using LanriNor.Share.CNC;
using static AppHttpClientExtensions;

namespace LanriNor.Client.Components
{
  // The CNC archive's calls (004): folders with the server's folder request, a folder's files,
  // one machine, the folder's special function; the routes are the server's CNCController.
  public partial class CNCApi
  {
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetNCFolders<T>(GetNCFolderReq req, [OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, QueryBuilder.Make("/api/v1/NCFolders", req), queries, fetchAll, pageSize);

    public Task<FSharpResult<ODataResult<T>, HttpError>> GetNCFolderObjectFiles<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/NCFolderObjectFiles", queries, fetchAll, pageSize);

    public Task<FSharpResult<ODataResult<T>, HttpError>> GetNCFiles<T>([OptionalArgument] FSharpOption<FSharpList<Query>> queries, [OptionalArgument] FSharpOption<bool> fetchAll, [OptionalArgument] FSharpOption<int> pageSize) =>
      ApiQueries.List<T>(this.http, "/api/v1/NCFiles", queries, fetchAll, pageSize);

    /// <summary>The ports of this workstation that reach the folder's machine for the file's type.</summary>
    public Task<FSharpResult<ODataResult<T>, HttpError>> GetNCPorts<T>(int ncFolderNr, int ncFileNr, [OptionalArgument] FSharpOption<FSharpList<Query>> queries) =>
      ApiQueries.List<T>(this.http, $"/api/v1/NCFolder/{ncFolderNr}/NCFile/{ncFileNr}/NCPorts", queries, null, null);

    /// <summary>Sends the file through the port (isOutCmd picks the port's out command, i.e. export).</summary>
    public Task<FSharpResult<Unit, HttpError>> RunCNCInterface(int portNr, int ncFileNr, bool isOutCmd) =>
      this.http.Post($"/api/v1/NCPorts/{portNr}/NCFile/{ncFileNr}?isOutCmd={(isOutCmd ? "true" : "false")}", FuncConvert.FromAction<HttpRequestMessage>(_ => { }), null, null);

    public Task<FSharpResult<T, HttpError>> GetNCMachine<T>(int id, [OptionalArgument] FSharpOption<FSharpList<Query>> queries) =>
      this.http.ODataQuerySingle<T>($"/api/v1/NCMachines/{id}", ApiQueries.Context<T>(queries), null, null);

    public Task<FSharpResult<Unit, HttpError>> UpdateNCFolder(int nr, NCFolderUpdateDto data) =>
      this.http.Put<NCFolderUpdateDto, Unit>($"/api/v1/NCFolders/{nr}", data, null, null);

    public Task<FSharpResult<Unit, HttpError>> DeleteNCFile(int nr) =>
      this.http.Delete($"/api/v1/NCFiles/{nr}", null, null);

    /// <summary>A file's bytes into the folder (the server's binary upload route).</summary>
    public Task<FSharpResult<Unit, HttpError>> UploadNCFile(int ncFolderNr, string fileName, byte[] content) =>
      this.http.Post($"/api/v1/NCFolder/{ncFolderNr}/NCFile/{System.Uri.EscapeDataString(fileName)}", FuncConvert.FromAction<HttpRequestMessage>(req =>
      {
        req.Content = new ByteArrayContent(content);
        req.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
      }), null, null);

    /// <summary>A text file (e.g. an HTML document) into the folder.</summary>
    public Task<FSharpResult<Unit, HttpError>> UploadNCFileHtml(int ncFolderNr, string fileName, string content) =>
      this.http.Post<string, Unit>($"/api/v1/NCFolder/{ncFolderNr}/NCFile/html/{System.Uri.EscapeDataString(fileName)}", content, null, null);

    /// <summary>A file's comment, name or content (the fields the DTO holds).</summary>
    public Task<FSharpResult<Unit, HttpError>> UpdateNCFile(int nr, NCFileUpdateDto data) =>
      this.http.Put<NCFileUpdateDto, Unit>($"/api/v1/NCFiles/{nr}", data, null, null);

    /// <summary>A file's new text (and, with a name, its new name); the server keeps a revision.</summary>
    public Task<FSharpResult<Unit, HttpError>> UpdateNCFileHtml(int nr, string content, FSharpOption<string> name) =>
      this.http.Put<string, Unit>($"/api/v1/NCFiles/html/{nr}" + (name == null ? "" : "?name=" + System.Uri.EscapeDataString(name.Value)), content, null, null);

    /// <summary>The tool list's file into the folder.</summary>
    public Task<FSharpResult<Unit, HttpError>> UploadNCFileToolList(int ncFolderNr, int toolListNr) =>
      this.http.Post($"/api/v1/NCFolder/{ncFolderNr}/ToolList/{toolListNr}", FuncConvert.FromAction<HttpRequestMessage>(_ => { }), null, null);

    /// <summary>A file's content as text.</summary>
    public Task<FSharpResult<string, HttpError>> GetNCFileContent(int nr) =>
      this.http.Get<string>($"/api/v1/NCFiles/{nr}/Content", null, null);

    public Task<FSharpResult<Unit, HttpError>> RunSpecialFunction(int ncFolderNr) =>
      this.http.Post($"/api/v1/NCFolder/{ncFolderNr}/SpecialFunction", FuncConvert.FromAction<HttpRequestMessage>(_ => { }), null, null);
  }
}
