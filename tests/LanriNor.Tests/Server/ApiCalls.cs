using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace LanriNor.Tests.Server;

/// The two calls the API tests make most: a create answering the new id, and the rows of a list.
static class ApiCalls
{
   public static async Task<int> PostId(this HttpClient client, string url, object body)
   {
      var response = await client.PostAsJsonAsync(url, body);
      Assert.Equal(HttpStatusCode.OK, response.StatusCode);
      return await response.Content.ReadFromJsonAsync<int>();
   }

   public static async Task<JsonElement> Rows(this HttpClient client, string url) =>
      (await client.GetFromJsonAsync<JsonElement>(url)).GetProperty("value");
}
