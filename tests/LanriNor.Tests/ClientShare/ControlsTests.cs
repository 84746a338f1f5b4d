/*
 * Renders the client's shared controls in bUnit and drives them the way a user would. The
 * constructor registers the MudBlazor, Fun.Blazor and Notification services once, before any
 * render. NodeHost lets a test render any NodeRenderFragment as a component. The tests type, click
 * or call component callbacks, then wait for the markup or a captured callback value to change. JS
 * interop runs in loose mode, so the tests check the JS calls a control made rather than real
 * browser work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.ClientShare;

/// <summary>Renders a Fun.Blazor fragment with itself as the owning component.</summary>
public class NodeHost : ComponentBase
{
   /// <summary>
   /// Must be set before rendering: BuildRenderTree invokes it directly, so a null delegate throws
   /// a NullReferenceException.
   /// </summary>
   [Parameter] public NodeRenderFragment Node { get; set; }

   /// <summary>
   /// The fragment starts at sequence 0, and the next sequence number it returns is dropped because
   /// nothing else is rendered after it.
   /// </summary>
   protected override void BuildRenderTree(RenderTreeBuilder builder) => Node.Invoke(this, builder, 0);
}

public class ControlsTests : BunitContext, IAsyncLifetime
{
   // MudBlazor's services dispose only asynchronously.
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   /// <summary>
   /// xUnit calls this explicit member at teardown, which routes disposal of the test's service
   /// container through BunitContext's asynchronous DisposeAsync.
   /// </summary>
   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   public ControlsTests()
   {
      // In loose mode, JS calls with no setup return default values instead of throwing. Tests
      // that need a real result, such as the camera test, set those calls up explicitly.
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddFunBlazorWasm();
      Services.AddScoped<Notification>();
   }

   /// <summary>
   /// Renders no popover provider, so tests whose controls open popovers or lists render
   /// MudPopoverProvider themselves first.
   /// </summary>
   IRenderedComponent<NodeHost> Show(NodeRenderFragment node) =>
      Render<NodeHost>(p => p.Add(x => x.Node, node));

   [Fact]
   public void Notification_shows_the_error_in_the_snackbar()
   {
      // The snackbar provider is rendered before the error is raised, so the snackbar has a host
      // to appear in.
      var provider = Render<MudSnackbarProvider>();

      Services.GetRequiredService<Notification>().DisplayError("Tool not found", null);

      provider.WaitForAssertion(() => Assert.Contains("Tool not found", provider.Markup));
   }

   [Fact]
   public void Autocomplete_searches_as_typed_and_selects_the_clicked_item()
   {
      var popover = Render<MudPopoverProvider>();
      // Stays null, which is F#'s None, until the Autocomplete raises ValueChanged.
      FSharpOption<string> selected = null;
      var cut = Render<Autocomplete<string>>(p => p
         .Add(x => x.SearchFunc, FuncConvert.FromFunc<string, Task<IEnumerable<string>>>(text =>
            Task.FromResult(new[] { "Drill", "Mill", "Tap" }.Where(x => x.Contains(text, StringComparison.OrdinalIgnoreCase)))))
         .Add(x => x.ValueChanged, v => selected = v));

      // The search is a case-insensitive Contains, so "ill" matches Drill and Mill but not Tap.
      // That gives two list items, and Last() is Mill.
      cut.Find("input").Input("ill");

      popover.WaitForAssertion(() => Assert.Equal(2, popover.FindAll(".mud-list-item").Count));
      popover.FindAll(".mud-list-item").Last().Click();
      // the click is handled on the renderer's turn, which a busy machine can give it later
      cut.WaitForAssertion(() => Assert.Equal("Mill", selected?.Value), TimeSpan.FromSeconds(30));
   }

   // The builder's MaxHeight reaches the Autocomplete's int MaxHeight (a bool was sent under the
   // name, and setting the parameter failed with an invalid cast).
   [Fact]
   public void Autocomplete_builder_gives_the_list_its_maximum_height()
   {
      Render<MudPopoverProvider>();
      // MaxHeight takes the preceding attribute fragment (here one that adds nothing and returns i
      // unchanged) and the height 120.
      var attrs = new AutocompleteBuilder<string>().MaxHeight((c, b, i) => i, 120);
      // The component is opened at sequence i and its attributes start at i + 1. The sequence the
      // attributes return is passed on after the component closes.
      var cut = Show((c, b, i) => { b.OpenComponent<Autocomplete<string>>(i); var next = attrs.Invoke(c, b, i + 1); b.CloseComponent(); return next; });

      Assert.Equal(120, cut.FindComponent<Autocomplete<string>>().Instance.MaxHeight);
   }

   [Fact]
   public void ListView_filter_narrows_the_items_and_a_click_selects_one()
   {
      string picked = null;
      var items = new ChangeableValue<FSharpList<string>>(ListModule.OfArray(new[] { "T100", "T200", "P300" }));
      // The filter keeps items that start with the typed text, so "T" keeps T100 and T200 and
      // drops P300. The item at index 1 is T200.
      var cut = Show(ListView.WithFilter<string>(items,
         FuncConvert.FromFunc<string, FSharpFunc<string, bool>>(f => FuncConvert.FromFunc<string, bool>(x => x.StartsWith(f))),
         FuncConvert.FromFunc<string, NodeRenderFragment>(x => (c, b, i) => { b.AddContent(i, x); return i + 1; }),
         onSelect: FSharpOption<FSharpFunc<string, Unit>>.Some(FuncConvert.FromAction<string>(x => picked = x))));

      cut.Find("input").Input("T");

      cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll(".list-view-item").Count));
      cut.FindAll(".list-view-item")[1].Click();
      cut.WaitForAssertion(() => Assert.Equal("T200", picked), TimeSpan.FromSeconds(30));
   }

   [Fact]
   public void ListDetail_shows_the_detail_of_the_selected_item_and_goes_back()
   {
      var unselected = false;
      // Because SelectedItem is Some, the list and the detail of T100 render together. The first
      // button found must be the one that calls UnSelect.
      var cut = Render<ListDetail<string>>(p => p
         .Add(x => x.List, (NodeRenderFragment)((c, b, i) => { b.AddContent(i, "the list"); return i + 1; }))
         .Add(x => x.Detail, FuncConvert.FromFunc<string, NodeRenderFragment>(x => (c, b, i) => { b.AddContent(i, "detail of " + x); return i + 1; }))
         .Add(x => x.SelectedItem, FSharpOption<string>.Some("T100"))
         .Add(x => x.UnSelect, FuncConvert.FromAction(() => unselected = true)));

      Assert.Contains("the list", cut.Markup);
      Assert.Contains("detail of T100", cut.Markup);
      cut.Find("button").Click();
      cut.WaitForAssertion(() => Assert.True(unselected), TimeSpan.FromSeconds(30));
   }

   [Fact]
   public void MoveBar_wires_its_element_and_reports_the_moved_position()
   {
      Tuple<int, int> moved = null;
      var cut = Render<MoveOrResize.MoveBar>(p => p
         .Add(x => x.OnMoved, FuncConvert.FromAction<Tuple<int, int>>(x => moved = x)));

      // The bar registers its element with moveOrResize.moved exactly once when it renders; a
      // second registration would fail Single.
      Assert.Single(JSInterop.Invocations, i => i.Identifier == "moveOrResize.moved");
      // The reported x is truncated rather than rounded: 127.6 arrives as 127, where rounding
      // would give 128.
      cut.Instance.Moved(127.6, 40);
      Assert.Equal(Tuple.Create(127, 40), moved);
   }

   [Fact]
   public void Chart_draws_its_config_into_its_canvas()
   {
      // The config string is passed to chartUtils.draw unchanged, with the canvas's id as the
      // first argument.
      var cut = Show(ChartJs.Create("{\"type\":\"bar\"}"));

      var id = cut.Find("canvas").Id;
      cut.WaitForAssertion(() => Assert.Contains(JSInterop.Invocations, i =>
         i.Identifier == "chartUtils.draw" && (string)i.Arguments[0] == id && (string)i.Arguments[1] == "{\"type\":\"bar\"}"));
   }

   [Fact]
   public void Camera_starts_the_video_and_hands_on_the_taken_photo()
   {
      // Without these setups, loose mode would return null for takePhoto. The photo's bytes are
      // set to 1, 2, 3 so the test can compare them.
      JSInterop.Setup<string>("ioUtils.startVideo", _ => true).SetResult("");
      JSInterop.Setup<byte[]>("ioUtils.takePhoto", _ => true).SetResult(new byte[] { 1, 2, 3 });
      byte[] photo = null;
      var cut = Show(Photo.Camera(FuncConvert.FromAction<byte[]>(x => photo = x), null, null));

      cut.WaitForAssertion(() => Assert.Contains(JSInterop.Invocations, i => i.Identifier == "ioUtils.startVideo"));
      cut.Find("button").Click();
      cut.WaitForAssertion(() => Assert.Equal(new byte[] { 1, 2, 3 }, photo));
   }

   /// <summary>
   /// An upload that succeeds opens no dialog; one that fails with "too large" opens exactly one.
   /// </summary>
   [Theory]
   [InlineData(true, 0)]
   [InlineData(false, 1)]
   public void File_upload_hands_the_file_to_upload_and_opens_the_dialog_when_it_fails(bool uploadOk, int dialogs)
   {
      var dialogProvider = Render<MudDialogProvider>();
      InputFileData uploaded = null;
      var cut = Show(LanriNor.Client.Share.InputFile.Upload("file", FuncConvert.FromFunc<InputFileData, Task<FSharpResult<Unit, string>>>(x =>
      {
         uploaded = x;
         return Task.FromResult(uploadOk ? FSharpResult<Unit, string>.NewOk(null) : FSharpResult<Unit, string>.NewError("too large"));
      }), FSharpOption<string>.Some("Upload"), null, null, null, null, null, null, null, null, null, null));

      // The file is fed through the inner Blazor InputFile, so the text reaches the upload
      // function as UTF-8 bytes under the name a.nc.
      cut.FindComponent<Microsoft.AspNetCore.Components.Forms.InputFile>().UploadFiles(InputFileContent.CreateFromText("G0 X1", "a.nc"));

      cut.WaitForAssertion(() => Assert.Equal("a.nc", uploaded?.Name));
      Assert.Equal("G0 X1", System.Text.Encoding.UTF8.GetString(uploaded.Data));
      dialogProvider.WaitForAssertion(() => Assert.Equal(dialogs, dialogProvider.FindAll(".mud-dialog").Count));
   }

   [Fact]
   public void Dialog_shows_the_fragment_and_closes_through_its_props()
   {
      var provider = Render<MudDialogProvider>();
      Dialogs.FunDialogProps props = null;

      // The dialog is shown on the renderer's dispatcher. Its builder receives the props, which
      // are kept so the test can close the dialog later.
      provider.InvokeAsync(() => Dialogs.ShowFunDialog(Services.GetRequiredService<IDialogService>(), null,
         FuncConvert.FromFunc<Dialogs.FunDialogProps, NodeRenderFragment>(x =>
         {
            props = x;
            return (c, b, i) => { b.AddContent(i, "dialog body"); return i + 1; };
         })));

      provider.WaitForAssertion(() => Assert.Contains("dialog body", provider.Markup));
      // Close is called with null as its result, and the dialog's body must then leave the
      // provider's markup.
      provider.InvokeAsync(() => props.Close.Invoke(null));
      provider.WaitForAssertion(() => Assert.DoesNotContain("dialog body", provider.Markup));
   }
   /// <summary>
   /// Registered as scoped, so one instance and its Calls counter serve every render in this test.
   /// </summary>
   public sealed class CountingApi
   {
      public int Calls;
   }

   [Fact]
   public void Local_data_loads_once_per_store_and_reloads_keeping_the_old_value()
   {
      Services.AddScoped<CountingApi>();
      var gate = new TaskCompletionSource();
      // The first fetch returns Loaded(1) at once. Every later fetch waits on the gate, which
      // holds a reload in flight until the test releases it.
      var fetcher = FuncConvert.FromFunc<CountingApi, Task<Fun.Result.LoadingState<int>>>(async api =>
      {
         var n = ++api.Calls;
         if (n > 1) await gate.Task;
         return Fun.Result.LoadingState<int>.NewLoaded(n);
      });
      // Each call renders a new component whose hook asks UseLocalData for the "Tools" data, and
      // returns the cell it got.
      ChangeableValue<Fun.Result.LoadingState<int>> Use(bool reload)
      {
         ChangeableValue<Fun.Result.LoadingState<int>> data = null;
         Render<DIComponent<IComponentHook>>(p => p.Add(x => x.RenderFn, FuncConvert.FromFunc<IComponentHook, Task<NodeRenderFragment>>(hook =>
         {
            data = Hooks.UseLocalData(hook, "Tools", reload, fetcher);
            return Task.FromResult<NodeRenderFragment>((c, b, i) => i);
         })));
         return data;
      }

      Assert.Equal(Fun.Result.LoadingState<int>.NewLoaded(1), Use(false).Value);
      // Still 1 on a second component: the data is loaded once per store, so the fetcher is not
      // called again.
      Assert.Equal(Fun.Result.LoadingState<int>.NewLoaded(1), Use(false).Value);
      var reloaded = Use(true);
      // A reload keeps the old value as Reloading(1) while fetch number 2 waits on the gate.
      Assert.Equal(Fun.Result.LoadingState<int>.NewReloading(1), reloaded.Value);
      gate.SetResult();
      // Once the gate opens, the second fetch completes, and polling waits until the cell holds
      // Loaded(2).
      Assert.Equal(Fun.Result.LoadingState<int>.NewLoaded(2), Waits.PollSync(() => reloaded.Value, x => x.IsLoaded));
   }
   [Fact]
   public void Pagination_shows_the_pages_and_a_click_sets_the_page()
   {
      var page = 0;
      var cut = Show(Pagination.Create(AValModule.constant(new PaginationBundle(95, 10, 1, FuncConvert.FromAction<int>(x => page = x)))));

      // Clicking the button labelled 3 must call the page setter with 3.
      cut.FindAll("button").First(b => b.TextContent.Trim() == "3").Click();

      cut.WaitForAssertion(() => Assert.Equal(3, page), TimeSpan.FromSeconds(30));
   }
   [Theory]
   [InlineData(false, "rgba(255,255,255,1)")]
   [InlineData(true, "rgba(10,16,25,1)")]
   public void Theme_gives_the_app_its_light_and_dark_palette(bool dark, string surface)
   {
      // The palette is checked through the CSS variables the theme provider writes into its
      // markup. The primary colour is the same in both modes; only the surface colour changes.
      var cut = Render<MudThemeProvider>(p => p.Add(x => x.Theme, Theme.lanriNorTheme).Add(x => x.IsDarkMode, dark));

      Assert.Contains("--mud-palette-primary: rgba(55,97,160,1)", cut.Markup);
      Assert.Contains("--mud-palette-surface: " + surface, cut.Markup);
   }
   static NodeRenderFragment Text(string x) => (c, b, i) => { b.AddContent(i, x); return i + 1; };

   /// <summary>
   /// Exposes the keys of Views, so every entry there becomes its own theory case.
   /// </summary>
   public static TheoryData<string> Fragments => new(Views.Keys);

   /// <summary>
   /// Each entry is a factory, so every case builds its fragment fresh. In the chained entries,
   /// each fragment renders at the sequence number returned by the one nested inside it.
   /// </summary>
   static readonly Dictionary<string, Func<NodeRenderFragment>> Views = new()
   {
      ["loaders"] = () => (c, b, i) => Loader.loadingOverlay.Invoke(c, b, Loader.linearLoader.Invoke(c, b, Loader.circularLoader.Invoke(c, b, i))),
      ["basic controls"] = () => (c, b, i) => BasicControls.brand(Text("rights")).Invoke(c, b, BasicControls.avatar(40).Invoke(c, b,
         BasicControls.darkBackground.Invoke(c, b, BasicControls.errorView(ListModule.OfArray(new[] { "bad" })).Invoke(c, b, BasicControls.boolIndicator(true).Invoke(c, b, i))))),
      ["icon buttons"] = () => (c, b, i) => BasicControls.IconButton.Create(FuncConvert.FromAction(() => { }), FSharpOption<string>.Some("Save"), icon: FSharpOption<string>.Some(Icons.Material.Filled.Save)).Invoke(c, b,
         BasicControls.IconButton.Create(FuncConvert.FromAction(() => { }), icon: FSharpOption<string>.Some(Icons.Material.Filled.Save)).Invoke(c, b, i)),
      ["label field and popover"] = () => (c, b, i) => BasicControls.Popover.Create(Text("open"), Text("content")).Invoke(c, b,
         BasicControls.LabelField.Create(FSharpOption<string>.Some("Tool"), value: FSharpOption<object>.Some(7)).Invoke(c, b, i)),
      ["date time picker"] = () => Fields.DateTimePicker.Create(Tuple.Create(new DateTime(2026, 3, 1, 14, 30, 0), FuncConvert.FromAction<DateTime>(_ => { })), FSharpOption<string>.Some("Start"), null, null, null, null),
      ["photo viewer"] = () => (c, b, i) => Photo.Panzoom("/a.png").Invoke(c, b, Photo.Viewer("/a.png", 100, 50, null, null, null, null, null).Invoke(c, b, i)),
      ["photo taker button"] = () => Photo.TakerBtn("Photo", FuncConvert.FromAction<PhotoTakenResult>(_ => { }), null, null, null, null, null),
      ["toolbar and error boundary"] = () => BasicControls.errorBundary(Toolbar.Wrapper(new[] { Text("a"), Text("b") })),
   };

   [Theory]
   [MemberData(nameof(Fragments))]
   public void The_shared_fragments_render_on_MudBlazor_7(string name)
   {
      Render<MudPopoverProvider>();

      // Only a non-empty render is checked. A fragment that throws while rendering fails its case.
      var cut = Show(Views[name]());

      Assert.NotEmpty(cut.Markup);
   }

   [Fact]
   public void DateTimePicker_keeps_the_picked_date_when_the_time_is_changed_after_it()
   {
      Render<MudPopoverProvider>();
      var value = new ChangeableValue<DateTime>(new DateTime(2026, 3, 1, 14, 30, 0));
      var set = FuncConvert.FromAction<DateTime>(v => TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { value.Value = v; return null; })));
      // The picker is rebuilt with the new value each time the cell changes, because adapt
      // re-renders the mapped fragment.
      var cut = Show(DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<DateTime, NodeRenderFragment>(v =>
         Fields.DateTimePicker.Create(Tuple.Create(v, set), null, null, null, null, null)), value)));

      // Changing only the date keeps 14:30, giving 5 March at 14:30.
      cut.InvokeAsync(() => cut.FindComponent<MudDatePicker>().Instance.DateChanged.InvokeAsync(new DateTime(2026, 3, 5)));
      cut.WaitForAssertion(() => Assert.Equal(new DateTime(2026, 3, 5, 14, 30, 0), value.Value));
      cut.InvokeAsync(() => cut.FindComponent<MudTimePicker>().Instance.TimeChanged.InvokeAsync(new TimeSpan(9, 15, 0)));

      // The time change must combine 9:15 with the date picked before it (the 5th), not with the
      // starting date, the 1st.
      cut.WaitForAssertion(() => Assert.Equal(new DateTime(2026, 3, 5, 9, 15, 0), value.Value));
   }

   // The same popover rendered again by its parent (here a counter beside it changes) stays open;
   // a new key on each render made a new popover, closed.
   [Fact]
   public void An_open_popover_stays_open_when_its_parent_renders_again()
   {
      var popovers = Render<MudPopoverProvider>();
      var popover = BasicControls.Popover.Create(Text("open"), Text("content"));
      var counter = new ChangeableValue<int>(0);
      // The same popover value is reused on every render; only the text beside it changes with the
      // counter.
      var cut = Show(DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<int, NodeRenderFragment>(n => (c, b, i) => popover(c, b, Text("renders " + n)(c, b, i))), counter)));
      // The popover's activator is the div inside the relatively positioned wrapper; clicking it
      // opens the content in the popover provider.
      cut.WaitForElement("div[style*='position: relative'] > div").Click();
      popovers.WaitForAssertion(() => Assert.Contains("content", popovers.Find(".mud-popover-open").TextContent));

      TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { counter.Value = 1; return null; }));

      cut.WaitForAssertion(() => Assert.Contains("renders 1", cut.Markup));
      popovers.WaitForAssertion(() => Assert.Contains("content", popovers.Find(".mud-popover-open").TextContent));
   }

   [Fact]
   public void The_pure_loader_shows_its_loader_element()
   {
      var cut = Show(Loader.pureLoader);

      // Exactly one element with both the pure and loader classes must appear.
      Assert.Single(cut.FindAll("div.pure.loader"));
   }
}
