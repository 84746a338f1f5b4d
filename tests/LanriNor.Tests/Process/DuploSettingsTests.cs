using System;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Core;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Process;

/// <summary>The tool duplo manager widget's settings view over the server, signed in as admin.</summary>
public class DuploSettingsTests : DuploServerContext
{
   // The settings view shows the presetting file picker with the stored file; its search is given
   // in MudBlazor 7's form (text and a cancellation token); the one-argument delegate made the
   // view fail as it rendered ("Unable to set property 'SearchFunc'").
   [Fact]
   public void Settings_view_shows_the_stored_presetting_file()
   {
      Render<MudPopoverProvider>();
      var config = "{\"presettingFileForAutoRun\":\"mill.txt\"}";
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Process.ToolDuplo.Config.Create(
         new WidgetConfigViewProp("Duplos", config, FuncConvert.FromFunc<Unit, string>(_ => "Duplos"), FuncConvert.FromFunc<Unit, string>(_ => config)))));
      cut.WaitForAssertion(() => Assert.Equal("mill.txt", cut.Find(".mud-autocomplete input").GetAttribute("value")), TimeSpan.FromSeconds(30));
   }
}
