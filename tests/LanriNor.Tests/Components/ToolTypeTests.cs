/*
 * Tests the tool type tree and the tool type selector against the server, using SignedInClient's
 * services. Pick waits until a list item with exactly the given text appears and clicks it, so
 * each level of the tree is opened in turn, from the seeded class groups down to a class. The tree
 * test adds a level-one type through the editor dialog. The selector test walks the same path
 * inside a dialog and compares the picked number with the one the server lists.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.ToolType;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Client;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.Services;
using AppUserRights = LanriNor.Share.Account.AppUserRights;
using Xunit;

namespace LanriNor.Tests.Components;

/// The tool type tree (class groups 1/2, classes) and the tool type selector over the server,
/// signed in as admin.
public class ToolTypeTests : SignedInClient
{
   /// <summary>
   /// The trimmed text must equal the name exactly, so a longer name that starts the same way does
   /// not match.
   /// </summary>
   static void Pick<T>(IRenderedComponent<T> cut, string name) where T : Microsoft.AspNetCore.Components.IComponent
   {
      cut.WaitForAssertion(() => Assert.Contains(cut.FindAll(".list-view-item"), i => i.TextContent.Trim() == name), TimeSpan.FromSeconds(30));
      cut.FindAll(".list-view-item").First(i => i.TextContent.Trim() == name).Click();
   }

   [Fact]
   public void The_tree_lists_the_servers_class_groups_and_adds_one()
   {
      var dialogs = Render<MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, ToolTypeList.Create()));

      Pick(cut, "Milling");
      Pick(cut, "End mills");
      cut.WaitForAssertion(() => Assert.Contains("Solid carbide end mill", cut.Markup), TimeSpan.FromSeconds(30));

      // the add button of level 1 (the first list)
      cut.FindAll("button").First(b => b.TextContent.Contains("Common.BtnAdd")).Click();
      dialogs.WaitForAssertion(() => dialogs.Find("input"), TimeSpan.FromSeconds(30));
      dialogs.Find("input").Change("Turning");
      // The editor's only save button is clicked once the name is typed; the new type must then
      // show as an item of the tree.
      dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnSave")).Click();

      cut.WaitForAssertion(() => Assert.Contains(cut.FindAll(".list-view-item"), i => i.TextContent.Trim() == "Turning"), TimeSpan.FromSeconds(30));
   }

   [Fact]
   public void The_selector_sets_the_picked_tool_type()
   {
      FSharpOption<int> picked = null;
      // A constant binding with no value; its setter only records what the selector hands back.
      var binding = AValModule.constant(Tuple.Create<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>(null, FSharpFunc<FSharpOption<int>, Unit>.FromConverter(x => { picked = x; return null; })));
      var dialogs = Render<MudDialogProvider>();
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, ToolTypeSelector.Btn(binding, null, null, null, null, null)));

      btn.Find("button").Click();
      Pick(dialogs, "Milling");
      Pick(dialogs, "End mills");
      Pick(dialogs, "Solid carbide end mill");

      // Reads the class's number from the server instead of assuming the seed's key.
      var types = App.Get<System.Text.Json.JsonElement>("/api/v1/ClassGroups3s", null, null).Result.ResultValue;
      int nr = types.GetProperty("value").EnumerateArray().Single(t => t.GetProperty("name").GetString() == "Solid carbide end mill").GetProperty("nr").GetInt32();
      btn.WaitForAssertion(() => Assert.Equal(nr, picked?.Value), TimeSpan.FromSeconds(30));
      // Picking at the last level also closes the dialog.
      dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll(".mud-dialog")), TimeSpan.FromSeconds(30));
   }
}
