using System;
using System.Net.Http;
using LanriNor.Client.Share;

namespace LanriNor.Tests.Client;

/// The client's AppHttpClient over a handler that plays the server.
static class FakeServer
{
   sealed class Helper : AppHttpClientExtensions.IHttpClientHelper
   {
      public string GetCookie() => "";
      public string GetBaseUrl() => "";
      public bool IsLightMode => false;
      public void InspectResponseError(AppHttpClientExtensions.HttpError error) { }
   }

   public static AppHttpClientExtensions.AppHttpClient Client(HttpMessageHandler server) =>
      new(new HttpClient(server) { BaseAddress = new Uri("http://localhost/") }, new Helper());
}
