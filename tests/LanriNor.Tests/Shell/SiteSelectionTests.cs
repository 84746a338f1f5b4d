using System;
using System.Linq;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Tests.Client;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Tests.Shell;

/// The shell's site selector over the signed-in user's sites (the seed links the admin's role to
/// "Main site" only, so it is chosen): the selection the logistics views and report printing read.
public class SiteSelectionTests : ClientAtLogin
{
   [Fact]
   public void After_sign_in_the_users_only_site_is_selected_and_shown_in_the_bar()
   {
      var cut = SignedIn();
      cut.WaitForAssertion(() => Assert.Equal("Main site", Stores.GetCurrentSite(Services.GetRequiredService<IShareStore>()).Name), TimeSpan.FromSeconds(30));
      // the chosen site stands as a chip (an open site list would take the page's next click)
      cut.WaitForAssertion(() => Assert.Equal("Main site", cut.Find(".mud-appbar .mud-chip").TextContent.Trim()), TimeSpan.FromSeconds(30));
      Assert.Empty(cut.FindAll(".mud-appbar input"));
   }
}
