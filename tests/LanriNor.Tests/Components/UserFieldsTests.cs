/*
 * Sets a user field's label through the settings dialog, which keeps it on the server, then
 * renders the form for the same key and fields. It checks the label shown and the value written
 * back through the binding. The server comes from the SignedInServer class fixture and is shared
 * by this class's tests, while each test builds its own bUnit context. InitializeAsync has nothing
 * to prepare, and DisposeAsync only releases that context.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.Services;
using LanriNor.Tests.Client;
using Xunit;

namespace LanriNor.Tests.Components;

/// User fields: the labels set in the settings dialog are kept on the server and name the fields
/// of the form, whose input sets the value map.
public class UserFieldsTests(SignedInServer server) : BunitContext, IClassFixture<SignedInServer>, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   /// <summary>
   /// Disposes the bUnit context after each test; the shared server stays with the fixture.
   /// </summary>
   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   [Fact]
   public void A_label_saved_in_the_settings_names_the_forms_field_and_input_sets_the_value()
   {
      // Connects the client services to the fixture's signed-in client before anything renders.
      ClientStart.AddServices(this, server.Client);
      var dialogs = Render<MudDialogProvider>();
      var fields = new[] { "U1", "U2" };
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, UserFields.SettingsBtn("toollists", fields)));

      btn.Find("button").Click();
      dialogs.WaitForAssertion(() => Assert.Equal(2, dialogs.FindAll("input").Count), TimeSpan.FromSeconds(30));
      // The first input sets the label of U1, the first of the fields.
      dialogs.FindAll("input")[0].Change("Coating");
      dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnSave")).Click();
      dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll(".mud-dialog")), TimeSpan.FromSeconds(30));

      FSharpOption<FSharpMap<string, string>> set = null;
      var values = AValModule.constant(Tuple.Create<FSharpOption<FSharpMap<string, string>>, FSharpFunc<FSharpOption<FSharpMap<string, string>>, Unit>>(null, FSharpFunc<FSharpOption<FSharpMap<string, string>>, Unit>.FromConverter(x => { set = x; return null; })));
      // Same key and fields as the settings, so the form reads the label that was just saved.
      var form = Render<NodeHost>(p => p.Add(x => x.Node, UserFields.Form("toollists", fields, values, null)));
      form.WaitForAssertion(() => Assert.Contains("Coating", form.Find("label").TextContent), TimeSpan.FromSeconds(30));
      form.FindAll("input")[0].Change("TiAlN");
      // The value map is keyed by field name, so the input for U1 sets the key U1.
      form.WaitForAssertion(() => Assert.Equal("TiAlN", set?.Value["U1"]), TimeSpan.FromSeconds(30));
   }
}
