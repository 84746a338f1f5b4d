using System;
using System.Net.Http;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using Xunit;
using static AppHttpClientExtensions;

namespace LanriNor.Tests.Process;

/// <summary>
/// Renders the process part's components with the client's services; their HTTP calls go to the
/// given handler (a fake server answering the routes a test needs).
/// </summary>
public abstract class ProcessUiContext : BunitContext, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   sealed class Helper : IHttpClientHelper
   {
      public string GetCookie() => "";
      public string GetBaseUrl() => "";
      public bool IsLightMode => false;
      public void InspectResponseError(HttpError error) { }
   }

   protected ProcessUiContext(HttpMessageHandler server)
   {
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddFunBlazorWasm();
      if (server != null)
      {
         Services.AddSingleton(new AppHttpClient(new HttpClient(server) { BaseAddress = new Uri("http://localhost") }, new Helper()));
         Services.AddScoped<ProcessApi>();
      }
   }
}
