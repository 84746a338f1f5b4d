using System;
using System.Linq;
using Bunit;
using LanriNor.Client.Components.Tool;
using LanriNor.Tests.Client;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Components;

/// A release state changed inside the open tool dialog, as in Chromium: the form follows it.
public class ComponentReleaseFormTests : SignedInClient
{
   static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

   /// The header's shape upload and the parts table's add button were built with the draft's
   /// editability and stayed after the tool was released (reopening showed them read-only).
   [Fact]
   public void Released_in_the_open_dialog_the_tool_has_no_upload_and_no_part_adding()
   {
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      Show(ToolDetail.Btn(FSharpOption<int>.Some(1002), null, null, null, null, null, null)).Find("button").Click();
      const string upload = "M5,20h14v-2H5V20z";
      dialogs.WaitForAssertion(() => Assert.Contains("WT.Menu.meParts", dialogs.Find(".mud-dialog").TextContent), Wait);
      Assert.Contains(upload, dialogs.Markup);

      dialogs.WaitForAssertion(() => Assert.Contains(dialogs.FindAll(".mud-dialog button"), b => b.TextContent.Contains("Draft")), Wait);
      dialogs.FindAll(".mud-dialog button").First(b => b.TextContent.Contains("Draft")).Click();
      dialogs.WaitForAssertion(() => Assert.Contains(dialogs.FindAll("button"), b => b.TextContent.Contains("Released")), Wait);
      dialogs.FindAll("button").First(b => b.TextContent.Contains("Released")).Click();
      dialogs.WaitForAssertion(() => Assert.NotEmpty(dialogs.FindAll("textarea")), Wait);
      dialogs.Find("textarea").Change("tested on the machine");
      dialogs.FindAll("button").Last(b => b.TextContent.Contains("Common.BtnSave")).Click();

      dialogs.WaitForAssertion(() => Assert.DoesNotContain(upload, dialogs.Find(".mud-dialog").InnerHtml), Wait);
      dialogs.WaitForAssertion(() => Assert.DoesNotContain("WT.Menu.meParts", dialogs.Find(".mud-dialog").TextContent), Wait);
   }
}
