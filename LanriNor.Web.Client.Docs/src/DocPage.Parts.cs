using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace LanriNor.Client.Docs
{
  // The parts of the DocPage module the first commit lacks (written from their callers in
  // DocPage.cs, Main.cs and the widget docs): the page itself, its html load and the language
  // switches.
  public static partial class DocPage
  {
    /// <summary>
    /// The page of one doc; keyed by the doc, so another doc gets a new page with its own html
    /// state and subscriptions.
    /// </summary>
    public static NodeRenderFragment docPage(FSharpOption<string> defaultLang, DocBrief doc)
    {
      string key = "DocPage-" + doc.GetHashCode().ToString();
      return new NodeRenderFragment(new DocPageComponent(defaultLang, doc, key).Invoke);
    }

    /// <summary>
    /// Loads the html of one language's content (its url) into docHtml: Loading, or Reloading
    /// with the html shown so far, then Loaded with the html (a failed load shows its error).
    /// </summary>
    internal static void initDocRender(IComponentHook hook, ChangeableValue<LoadingState<string>> docHtml, string contentUrl)
    {
      var http = hook.ServiceProvider.GetRequiredService<AppHttpClientExtensions.AppHttpClient>();
      var old = docHtml.Value;
      TransactionModule.transact(new SetDocHtml(docHtml,
        old is LoadingState<string>.WithItem withItem ? LoadingState<string>.NewReloading(withItem.Item) : LoadingState<string>.Loading));
      _ = Hooks.loadInto(docHtml, http.Get<string>(contentUrl, FSharpOption<bool>.Some(true), null),
        result => result.IsOk ? result.ResultValue : result.ErrorValue.ToString());
    }

    /// <summary>One switch per language of the doc; the checked one is the preferred language.</summary>
    internal static NodeRenderFragment nav(DocBrief doc, IComponentHook hook, string preferLang)
    {
      return new NodeRenderFragment((comp, builder, index) =>
      {
        foreach (var lang in doc.Contents)
        {
          string langStr = lang.Key;
          builder.OpenComponent<MudSwitch<bool>>(index);
          var attrs = new AttrRenderFragment(new ColorAttr(new AttrRenderFragment(new CheckedChangedAttr(hook, langStr,
            new AttrRenderFragment(new CheckedAttr(langStr == preferLang).Invoke)).Invoke)).Invoke);
          int next = attrs.Invoke(comp, builder, index + 1);
          builder.AddAttribute(next, "ChildContent", new RenderFragment(new FragmentRenderer(
            new NodeRenderFragment(new ContentNode(langStr).Invoke), FSharpOption<IComponent>.Some(comp)).Invoke));
          builder.CloseComponent();
          index = next + 1;
        }
        return index;
      });
    }

    internal sealed partial class SetPreferLang
    {
      internal SetPreferLang(string langStr, ChangeableValue<string> @this)
      {
        this.langStr = langStr;
        this.@this = @this;
      }
    }

    internal sealed partial class NodesFragment
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        foreach (var node in nodes)
        {
          index = node.Invoke(comp, builder, index);
        }
        return index;
      }
    }
  }
}
