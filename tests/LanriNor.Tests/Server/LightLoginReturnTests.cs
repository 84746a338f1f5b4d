/*
 * Posts the login form with an absolute returnUrl that points at a light page, and checks that the
 * redirect keeps only the path of that address.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace LanriNor.Tests.Server;

/// Signing in from a light page: the login view sends that page's full address as returnUrl.
public class LightLoginReturnTests
{
   [Fact]
   public async Task The_form_login_sends_the_browser_back_to_the_full_address_of_its_own_page()
   {
      using var factory = SqliteServer.Start();
      (await SqliteServer.LoggedIn(factory)).Dispose();
      // Redirects are off so the Location header of the login response can be read directly.
      using var browser = factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
      var login = await browser.PostAsync("/api/login?returnUrl=http%3A%2F%2Flocalhost%2Flight%2Fdashboard%2F1&wasm=false",
         new FormUrlEncodedContent(new Dictionary<string, string> { ["Username"] = "admin", ["Password"] = "admin" }));
      Assert.Equal(HttpStatusCode.Redirect, login.StatusCode);
      Assert.Equal("/light/dashboard/1", login.Headers.Location?.OriginalString);
   }
}
