using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Components;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor.Services;
using Xunit;
using AppUserRights = LanriNor.Share.Account.AppUserRights;

namespace LanriNor.Tests.Process;

/// <summary>
/// The duplo table (ToolDuploTable.Create) with the client's services over the server (SQLite,
/// seeded), signed in as admin: its place, location and tool columns on the server's rows.
/// </summary>
public class DuploTableColumnsTests : LanriNor.Tests.Client.SignedInClient
{
   JsonElement Place(string name) =>
      App.ODataQuery<JsonElement>($"/api/v1/Locations/Places?$filter=Name eq '{name}'", null, null, null, null, null).Result.ResultValue.Value.Head;

   IRenderedComponent<NodeHost> RenderTable()
   {
      var cut = Show(ToolDuploTable.Create(null, null, null, null, null, null, null, null));
      cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("tbody tr"), r => r.TextContent.Contains("Tool crib")), TimeSpan.FromSeconds(30));
      return cut;
   }

   // The tool crib's place A1 holds duplo 1 of the seeded tool 1001: its row shows the location's
   // name (its number column is hidden by default), the place's number, its name and first dimension in their inputs, and the
   // tool's description.
   [Fact]
   public void A_place_row_shows_its_location_place_inputs_and_tool()
   {
      var a1 = Place("A1");
      var cut = RenderTable();
      var header = cut.FindAll("thead th").Select(h => h.TextContent.Trim()).ToList();
      var row = cut.FindAll("tbody tr").Single(r => r.QuerySelectorAll("input").Any(i => i.GetAttribute("value") == "A1"));
      string Cell(string title) => row.QuerySelectorAll("td")[header.FindIndex(h => h.Contains(title))].TextContent.Trim();
      string Input(string title) => row.QuerySelectorAll("td")[header.FindIndex(h => h.Contains(title))].QuerySelector("input")?.GetAttribute("value");

      Assert.Equal("Tool crib", Cell("Domain.Location.UpLocation"));
      Assert.Equal(a1.GetProperty("id").GetInt32().ToString(), Cell("P#"));
      Assert.Equal("1", Input("PCS.frmPlaces.Dim1"));
      Assert.Equal("End mill D10 in shrink chuck", Cell("WT.Tool.cmtDescript"));
   }

   // A place's second dimension typed into its cell is saved on the server.
   [Fact]
   public void A_dimension_typed_into_a_place_cell_is_saved()
   {
      var a2 = Place("A2");
      var cut = RenderTable();
      var header = cut.FindAll("thead th").Select(h => h.TextContent.Trim()).ToList();
      var row = cut.FindAll("tbody tr").Single(r => r.QuerySelectorAll("input").Any(i => i.GetAttribute("value") == "A2"));
      row.QuerySelectorAll("td")[header.FindIndex(h => h.Contains("PCS.frmPlaces.Dim2"))].QuerySelector("input").Change("7");

      var saved = Waits.PollSync(() => Place("A2"), x => x.GetProperty("dim2").GetInt32() == 7);
      Assert.Equal(7, saved.GetProperty("dim2").GetInt32());
      Assert.Equal(a2.GetProperty("dim1").GetInt32(), saved.GetProperty("dim1").GetInt32());
   }
}
