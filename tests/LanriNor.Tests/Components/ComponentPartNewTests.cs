using System;
using System.Linq;
using Bunit;
using LanriNor.Client.Components.Part;
using LanriNor.Tests.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Components;

/// A new part from the parts widget's "new" button, over the seeded server.
public class ComponentPartNewTests : SignedInClient
{
   /// Seen in Chromium: saved without choosing a wear-part type (the form starts at type 0), the
   /// server failed on the type's foreign key and the page showed "ServerError".
   [Fact]
   public void A_new_part_saved_as_the_form_opens_is_stored_with_the_next_number()
   {
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      Show(PartDetail.Btn(null, null, null, null, null, null, null)).Find("button").Click();
      dialogs.WaitForAssertion(() => Assert.Contains(dialogs.FindAll(".mud-dialog input"), i => i.GetAttribute("value") == "104"), TimeSpan.FromSeconds(30));

      dialogs.FindAll(".mud-dialog button").First(b => b.TextContent.Contains("Common.BtnSave")).Click();

      dialogs.WaitForAssertion(() =>
      {
         using var scope = Factory.Services.CreateScope();
         var part = Assert.Single(scope.ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>().Parts.Where(x => x.Unr == 104));
         Assert.Equal("104", part.Mid);
      }, TimeSpan.FromSeconds(30));
   }
}
