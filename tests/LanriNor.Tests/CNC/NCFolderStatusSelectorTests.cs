using System;
using System.Linq;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.CNC;
using Microsoft.FSharp.Core;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.CNC;

/// The folder status selector (the archive's filter bar and folder detail) over the real server.
public class NCFolderStatusSelectorTests : LanriNor.Tests.Process.LocationServerContext
{
   static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

   static NodeRenderFragment Text(string x) => (c, b, i) => { b.AddContent(i, x); return i + 1; };

   static void Set<T>(ChangeableValue<T> cell, T value) =>
      TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { cell.Value = value; return null; }));

   static IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>> Binding(ChangeableValue<FSharpOption<int>> status) =>
      AValModule.map(FuncConvert.FromFunc<FSharpOption<int>, Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>>(x =>
         Tuple.Create(x, FuncConvert.FromAction<FSharpOption<int>>(v => Set(status, v)))), status);

   // The same selector rendered again by its parent (here a counter beside it changes) stays the
   // select it was, so its open list stays open; a new key on each render made a new select.
   [Fact]
   public void The_open_status_list_stays_open_when_its_parent_renders_again()
   {
      var selector = NCFolderStatusSelector.create(Binding(new ChangeableValue<FSharpOption<int>>(null)), null, null, null, null, false);
      var counter = new ChangeableValue<int>(0);
      var popovers = Render<MudPopoverProvider>();
      var cut = Render<LanriNor.Tests.ClientShare.NodeHost>(p => p.Add(x => x.Node, DslAdaptive.adapt.Run(AValModule.map(
         FuncConvert.FromFunc<int, NodeRenderFragment>(n => (c, b, i) => selector(c, b, Text("renders " + n)(c, b, i))), counter))));
      // the select is made again once the statuses have loaded (it is keyed by their loading state)
      IRenderedComponent<MudSelect<FSharpOption<int>>> select = null;
      string[] Listed() => popovers.FindAll(".mud-popover-open .mud-list-item").Select(x => x.TextContent.Trim()).ToArray();
      for (var until = DateTime.Now + Wait; !Listed().Contains("Released") && DateTime.Now < until; System.Threading.Thread.Sleep(200))
      {
         select = cut.FindComponent<MudSelect<FSharpOption<int>>>();
         cut.InvokeAsync(() => select.Instance.OpenMenu()).Wait();
      }
      Assert.Contains("Released", Listed());

      Set(counter, 1);

      cut.WaitForAssertion(() => Assert.Contains("renders 1", cut.Markup), Wait);
      Assert.Same(select.Instance, cut.FindComponent<MudSelect<FSharpOption<int>>>().Instance);
      Assert.Contains("Released", Listed());
   }

   // The folder detail makes the selector again when a save starts or ends: the select is
   // read-only while saving and editable again after it.
   [Fact]
   public void The_selector_made_again_as_a_save_starts_and_ends_follows_its_read_only_flag()
   {
      var status = new ChangeableValue<FSharpOption<int>>(null);
      var saving = new ChangeableValue<bool>(false);
      Render<MudPopoverProvider>();
      var cut = Render<LanriNor.Tests.ClientShare.NodeHost>(p => p.Add(x => x.Node, DslAdaptive.adapt.Run(AValModule.map(
         FuncConvert.FromFunc<bool, NodeRenderFragment>(isSaving => NCFolderStatusSelector.create(Binding(status), null, null, null, null, isSaving)), saving))));
      cut.WaitForAssertion(() => Assert.False(cut.FindComponent<MudSelect<FSharpOption<int>>>().Instance.ReadOnly), Wait);

      Set(saving, true);
      cut.WaitForAssertion(() => Assert.True(cut.FindComponent<MudSelect<FSharpOption<int>>>().Instance.ReadOnly), Wait);

      Set(saving, false);
      cut.WaitForAssertion(() => Assert.False(cut.FindComponent<MudSelect<FSharpOption<int>>>().Instance.ReadOnly), Wait);
   }
}
