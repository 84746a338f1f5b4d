/*
 * Passes an optional DashboardContext down the component tree as a cascading value named
 * "dashboard-context". Render hands the received value, or None when it is unset, to the
 * caller-supplied ContentView. provide wraps a context in Some and builds a fragment from it and a
 * child view. consume builds a fragment from a view function via DashboardCascadeRenderer.
 */
using System;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  public class DashboardContextCascade : FunBlazorComponent
  {
    /// <summary>
    /// null is FSharpOption's None, so the view receives None until a cascade sets this parameter.
    /// </summary>
    internal FSharpOption<DashboardContext> ContextValue = null;

    /// <summary>
    /// The default view ignores its argument and returns the sequence index unchanged, so nothing
    /// renders until a ContentView parameter is given.
    /// </summary>
    internal FSharpFunc<FSharpOption<DashboardContext>, NodeRenderFragment> ContentViewFunc =
      FSharpFunc<FSharpOption<DashboardContext>, NodeRenderFragment>.FromConverter(_ => new NodeRenderFragment((comp, builder, index) => index));

    [CascadingParameter(Name = "dashboard-context")]
    public FSharpOption<DashboardContext> Context
    {
      get
      {
        return this.ContextValue;
      }
      set
      {
        this.ContextValue = value;
      }
    }

    [Parameter]
    public FSharpFunc<FSharpOption<DashboardContext>, NodeRenderFragment> ContentView
    {
      get
      {
        return this.ContentViewFunc;
      }
      set
      {
        this.ContentViewFunc = value;
      }
    }

    public override NodeRenderFragment Render()
    {
      return this.ContentView.Invoke(this.Context);
    }

    public static NodeRenderFragment provide(DashboardContext ctx, NodeRenderFragment childView)
    {
      FSharpOption<DashboardContext> context = FSharpOption<DashboardContext>.Some(ctx);
      AttrRenderFragment contextAttr = new AttrRenderFragment(new RenderFragments.DashboardRendering.DashboardContextParameter(context).Invoke);
      return new NodeRenderFragment(new RenderFragments.DashboardRendering.CascadingContextRenderer(childView, contextAttr).Invoke);
    }

    public static NodeRenderFragment consume(FSharpFunc<FSharpOption<DashboardContext>, NodeRenderFragment> view)
    {
      return new NodeRenderFragment(new RenderFragments.DashboardRendering.DashboardCascadeRenderer(view).Invoke);
    }
  }
}
