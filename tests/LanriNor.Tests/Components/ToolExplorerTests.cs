/*
 * Tests the tool explorer table, the tool editor, the tool type editor and the tool selector
 * dialog against the server, using SignedInClient's services and App helpers. Each test renders
 * the dialog and popover providers it needs, mounts a render fragment in NodeHost and drives the
 * markup. It then checks a callback counter or data read back through App.Get or App.ODataQuery.
 * Save and select clicks run inside WaitForAssertion, so the button is looked up again after each
 * re-render and the click is retried until it hits the current enabled element.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Tool;
using LanriNor.Tests.Client;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using Xunit;

namespace LanriNor.Tests.Components;

/// The tool explorer (toolbar and tools table) and the tool editor over the server, signed in as
/// admin.
public class ToolExplorerTests : SignedInClient
{
   /// <summary>
   /// Each row gives the index of the text input to search in, the search word, a tool that stays
   /// and a tool that drops out; for example, index 0 with Drill keeps the drill and drops the end
   /// mill.
   /// </summary>
   [Theory]
   [InlineData(0, "Drill", "Drill D8.5 in shrink chuck", "End mill D10 in shrink chuck")]
   [InlineData(1, "Z4", "End mill D10 in shrink chuck", "Drill D8.5 in shrink chuck")]
   public void The_table_lists_the_tools_and_a_search_field_narrows_them(int field, string search, string kept, string dropped)
   {
      Render<MudBlazor.MudPopoverProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, Explorer.create(new Explorer.Props(false, false, true, false))));
      // the cells' text (a search word is marked inside the cell)
      string Rows() => string.Join("|", cut.FindAll("tbody td").Select(td => td.TextContent));
      // Both tools must be listed before the search, so a later drop comes from the search and not
      // from a slow load.
      cut.WaitForAssertion(() => { Assert.Contains(dropped, Rows()); Assert.Contains(kept, Rows()); }, TimeSpan.FromSeconds(30));

      // Only text inputs count, so field picks among them; Change sets the value and fires a
      // change event.
      cut.FindAll("input").Where(i => i.GetAttribute("type") == "text").ElementAt(field).Change(search);

      cut.WaitForAssertion(() => { Assert.DoesNotContain(dropped, Rows()); Assert.Contains(kept, Rows()); }, TimeSpan.FromSeconds(30));
   }

   [Fact]
   public void The_editor_saves_a_new_tool_on_the_server()
   {
      // Counts calls of onSaved; one save must give exactly one call.
      int saved = 0;
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      Render<MudBlazor.MudPopoverProvider>();
      // Returning null is F#'s unit, so the converter fits FSharpFunc<Unit, Unit>.
      var onSaved = FSharpOption<FSharpFunc<Unit, Unit>>.Some(FSharpFunc<Unit, Unit>.FromConverter(_ => { saved++; return null; }));
      // With every other argument null (None), the button opens the editor for a new tool.
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, ToolDetail.Btn(null, null, null, null, null, onSaved, null)));

      btn.Find("button").Click();
      dialogs.WaitForAssertion(() => dialogs.Find("input"), TimeSpan.FromSeconds(30));
      // The first input of the editor takes the description.
      dialogs.FindAll("input").First().Change("Reamer D6");
      // (on the renderer's turn after the change, so the button is the one the change left)
      dialogs.WaitForAssertion(() => dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnSave") && !b.HasAttribute("disabled")).Click(), TimeSpan.FromSeconds(30));

      // The callback count shows the save has gone through before the server is queried.
      dialogs.WaitForAssertion(() => Assert.Equal(1, saved), TimeSpan.FromSeconds(30));
      // Reads the tools back over the OData endpoint and blocks on the task.
      var tools = App.ODataQuery<LanriNor.Share.Tool.ToolBrief>("/api/v1/Tools", null, FSharpOption<bool>.Some(true), null, null, null).Result;
      Assert.Contains(tools.ResultValue.Value, t => t.Descript == "Reamer D6");
   }

   [Fact]
   public void The_explorer_opens_the_addressed_tool_in_the_editor_and_saves_a_change()
   {
      // The query string addresses tool 1002, which the explorer opens in the editor when it
      // loads, without a click.
      Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>().NavigateTo("?selectedToolNr=1002");
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      Render<MudBlazor.MudPopoverProvider>();
      Render<NodeHost>(p => p.Add(x => x.Node, Explorer.create(new Explorer.Props(false, false, true, false))));

      // The first input holds the stored description once the tool has loaded into the editor.
      dialogs.WaitForAssertion(() => Assert.Equal("Drill D8.5 in shrink chuck", dialogs.FindAll("input").First().GetAttribute("value")), TimeSpan.FromSeconds(30));
      dialogs.FindAll("input").First().Change("Drill D8.5 long");
      // (on the renderer's turn after the change, so the button is the one the change left)
      dialogs.WaitForAssertion(() => dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnSave") && !b.HasAttribute("disabled")).Click(), TimeSpan.FromSeconds(30));

      // The editor closes after a save, so no dialog is left.
      dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll(".mud-dialog")), TimeSpan.FromSeconds(30));
      // Reads the tool back as raw JSON, whose property names are camelCase.
      var tool = App.Get<System.Text.Json.JsonElement>("/api/v1/Tools/1002", null, null).Result.ResultValue;
      Assert.Equal("Drill D8.5 long", tool.GetProperty("descript").GetString());
      // dmc still reads 8.5, so the fields that were not edited came back unchanged.
      Assert.Equal(8.5f, tool.GetProperty("dmc").GetSingle());
   }

   [Fact]
   public void The_tool_type_editor_adds_a_type_on_the_server()
   {
      int changed = 0;
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      var onChanged = FSharpOption<FSharpFunc<Unit, Unit>>.Some(FSharpFunc<Unit, Unit>.FromConverter(_ => { changed++; return null; }));
      // Opens the type editor at Level1; onChanged counts the saves.
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Components.ToolType.ToolTypeEditor.Btn(0, "", LanriNor.Client.Components.ToolType.ToolTypeLevel.Level1, onChanged, null, null, null, null, null, null)));

      btn.Find("button").Click();
      dialogs.WaitForAssertion(() => dialogs.Find("input"), TimeSpan.FromSeconds(30));
      dialogs.Find("input").Change("Turning");
      // (on the renderer's turn after the change, so the button is the one the change left)
      dialogs.WaitForAssertion(() => dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnSave") && !b.HasAttribute("disabled")).Click(), TimeSpan.FromSeconds(30));

      dialogs.WaitForAssertion(() => Assert.Equal(1, changed), TimeSpan.FromSeconds(30));
      var types = App.Get<System.Text.Json.JsonElement>("/api/v1/ClassGroups1s", null, null).Result.ResultValue;
      // Matching the quoted name in the raw JSON only accepts it as a whole string value.
      Assert.Contains("\"Turning\"", types.GetRawText());
   }

   /// The type's name is required: emptied, the field tells so and save stays closed; given again,
   /// both clear.
   [Fact]
   public void The_tool_type_editor_asks_for_a_name_and_keeps_save_closed_without_one()
   {
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Components.ToolType.ToolTypeEditor.Btn(0, "", LanriNor.Client.Components.ToolType.ToolTypeLevel.Level1, null, null, null, null, null, null, null)));
      AngleSharp.Dom.IElement Save() => dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnSave"));

      btn.Find("button").Click();
      dialogs.WaitForAssertion(() => dialogs.Find("input"), TimeSpan.FromSeconds(30));
      // The name is first given and then cleared, so the field has been touched when it goes
      // empty.
      dialogs.Find("input").Change("Turning");
      dialogs.Find("input").Change("");

      dialogs.WaitForAssertion(() => { Assert.Contains("Validation.Required", dialogs.Markup); Assert.True(Save().HasAttribute("disabled")); }, TimeSpan.FromSeconds(30));
      dialogs.Find("input").Change("Turning");
      dialogs.WaitForAssertion(() => { Assert.DoesNotContain("Validation.Required", dialogs.Markup); Assert.False(Save().HasAttribute("disabled")); }, TimeSpan.FromSeconds(30));
   }

   [Fact]
   public void The_tool_selector_dialog_hands_on_the_clicked_tool()
   {
      int picked = 0;
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      Render<MudBlazor.MudPopoverProvider>();
      var onSelect = FSharpFunc<int, Unit>.FromConverter(nr => { picked = nr; return null; });
      // Builds the dialog content from the dialog's props and hands on its Close, so the selector
      // can close itself.
      var show = FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>.FromConverter(ctx => ExplorerDialog.Create(onSelect, ctx.Close, false, FSharpOption<bool>.Some(false)));
      // Shows the dialog on the renderer's dispatcher, since the dialog service changes the
      // provider's state.
      dialogs.InvokeAsync(() => LanriNor.Client.Share.Dialogs.ShowFunDialog(Services.GetRequiredService<MudBlazor.IDialogService>(), new MudBlazor.DialogOptions(), show));

      dialogs.WaitForAssertion(() => Assert.Contains("Drill D8.5", dialogs.Find("tbody").TextContent), TimeSpan.FromSeconds(30));
      // the grid settles once its hidden columns (ToolBrief.HiddenFields) are hidden
      dialogs.WaitForAssertion(() => Assert.DoesNotContain("WT.Tool.cmtOldName", dialogs.Find("thead").TextContent), TimeSpan.FromSeconds(30));
      // Clicking the row selects the tool; the select button is enabled only after that.
      dialogs.FindAll("tbody tr").First(r => r.TextContent.Contains("Drill D8.5")).Click();
      AngleSharp.Dom.IElement Select() => dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnSelect"));
      dialogs.WaitForAssertion(() => Assert.False(Select().HasAttribute("disabled")), TimeSpan.FromSeconds(30));
      // the button is built again as the selection settles; a click on a replaced one is retried
      dialogs.WaitForAssertion(() => Select().Click(), TimeSpan.FromSeconds(30));

      // 1002 is the seeded drill's number, the same tool the explorer test edits.
      dialogs.WaitForAssertion(() => Assert.Equal(1002, picked), TimeSpan.FromSeconds(30));
   }
}
