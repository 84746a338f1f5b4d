using System;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Share.Process;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;
using Giraffe = Fun.Blazor.Router.Giraffe.FormatExpressions;

namespace LanriNor.Tests.FunBlazor;

// The client parts do not compile yet, so these go through the Fun.Blazor stand-in the way their
// compiled code calls it (element names, DIComponent parameters, cvals from the share store, forms over Share records).
public class FunBlazorTests
{
   static NodeRenderFragment Text(string s) => (c, b, i) =>
   {
      b.OpenElement(i, ((IElementBuilder)DslElements_generated.span).Name);
      b.AddContent(i + 1, s);
      b.CloseElement();
      return i + 2;
   };

   static void Set<T>(ChangeableValue<T> cval, T value) =>
      TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { cval.Value = value; return null; }));

   [Fact]
   public void Fragment_tree_renders_its_markup()
   {
      using var ctx = new BunitContext();
      var tree = html.fragment(new[] { Text("a"), Text("b") });
      Assert.Equal("<span>a</span><span>b</span>", ctx.Render(b => tree(null, b, 0)).Markup);
   }

   [Fact]
   public void Adaptiview_renders_again_when_its_cval_changes()
   {
      using var ctx = new BunitContext();
      ctx.Services.AddFunBlazorWasm();
      var count = ctx.Services.GetRequiredService<IShareStore>().CreateCVal("count", 1);
      var view = DslAdaptive.adapt.Run(AValModule.map(FuncConvert.FromFunc<int, NodeRenderFragment>(n => Text(n.ToString())), (IAdaptiveValue<int>)count));
      var cut = ctx.Render(b => view(null, b, 0));
      Set(count, 2);
      cut.WaitForAssertion(() => Assert.Equal("<span>2</span>", cut.Markup));
   }

   [Fact]
   public void DIComponent_hands_the_hook_and_its_service_to_RenderFn()
   {
      using var ctx = new BunitContext();
      ctx.Services.AddFunBlazorWasm();
      ctx.Services.GetRequiredService<IShareStore>().CreateCVal("user", "ann");
      var renderFn = FuncConvert.FromFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>(t =>
         Task.FromResult(Text(t.Item2.CreateCVal("user", "").Value + (t.Item1.ServiceProvider != null))));
      var cut = ctx.Render<DIComponent<Tuple<IComponentHook, IShareStore>>>(p => p.Add(x => x.RenderFn, renderFn));
      Assert.Equal("<span>annTrue</span>", cut.Markup);
   }

   [Fact]
   public void Required_field_reports_its_error_and_clears_it()
   {
      var form = new AdaptiveForm<JobCuo, string>(JobCuo.DefaultValue).AddValidators<string>(job => job.OrderNo, false,
         ListModule.Singleton(FuncConvert.FromFunc<AdaptiveForm<JobCuo, string>, FSharpFunc<string, FSharpList<string>>>(f =>
            FuncConvert.FromFunc<string, FSharpList<string>>(v => Validators.required<string, JobCuo>("required", f, v)))));
      var setOrderNo = form.UseFieldSetter<string>(job => job.OrderNo);
      var errors = form.UseErrors();
      setOrderNo.Invoke("");
      Assert.Equal(new[] { "required" }, errors.GetValue(AdaptiveToken.Top));
      setOrderNo.Invoke("A-1");
      Assert.Empty(errors.GetValue(AdaptiveToken.Top));
      Assert.Equal("A-1", form.GetValue().OrderNo);
   }

   [Fact]
   public void Route_picks_the_page_for_the_path()
   {
      using var ctx = new BunitContext();
      var byId = FuncConvert.FromFunc<string, FSharpOption<NodeRenderFragment>>(url =>
      {
         var id = Giraffe.tryMatchInput<Guid>("/docs/%O", new Giraffe.MatchOptions(true, Giraffe.MatchMode.StartsWith), url);
         return id == null ? null : FSharpOption<NodeRenderFragment>.Some(Text(id.Value.ToString("N")[..4]));
      });
      var page = html.route(new[] { byId }, Text("not found"));
      ctx.Services.GetRequiredService<NavigationManager>().NavigateTo("/docs/12345678-0000-0000-0000-000000000000");
      Assert.Equal("<span>1234</span>", ctx.Render(b => page(null, b, 0)).Markup);
   }
}
