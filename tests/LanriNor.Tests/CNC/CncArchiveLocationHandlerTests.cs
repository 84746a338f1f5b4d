using System;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.CNC.CNCArchiveManager;
using LanriNor.Tests.Client;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Tests.CNC;

/// The CNC archive widget, once its dashboard is left (no reload), no longer
/// follows the address.
public class CncArchiveLocationHandlerTests(SignedInServer server) : BunitContext, IClassFixture<SignedInServer>, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   [Fact]
   public async Task A_left_archive_loads_no_folder_when_the_address_names_one()
   {
      ClientStart.AddServices(this, server.Client);
      var cut = ClientStart.CncArchive(this, out _);
      // the first folder is open with its files
      cut.WaitForAssertion(() => Assert.Contains("O1000.nc", cut.Markup), TimeSpan.FromSeconds(30));
      await DisposeComponentsAsync();
      var detail = ((IStoreManager)Services.GetRequiredService<IShareStore>()).CreateCVal("6db4e7b7-b174-4bd0-b979-389455be653f" + "SelectedNCFolderDetail", Fun.Result.LoadingState<NCFolderDetail>.NotStartYet);
      var shown = detail.Value;

      // the address handlers run within the navigation
      var nav = Services.GetRequiredService<NavigationManager>();
      await Renderer.Dispatcher.InvokeAsync(() => nav.NavigateTo(nav.GetUriWithQueryParameter("selectedNCFolder", 1)));

      Assert.Same(shown, detail.Value);
   }
}
