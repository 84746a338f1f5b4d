/*
 * Provides one static helper that builds the docs component for the given widget id and returns it
 * as a NodeRenderFragment, with the component's Invoke as the render delegate.
 */
#pragma warning disable 1182
namespace LanriNor.Client.Docs
{
  using Fun.Blazor;
  using Fun.Result;
  using Microsoft.AspNetCore.Components;
  using Microsoft.FSharp.Core;
  using System;
  using System.Runtime.CompilerServices;
  
  [Serializable]
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  public class DocOnlyView
  {
    public static NodeRenderFragment WidgetDoc(Guid widgetId)
    {
      return new NodeRenderFragment(new DocsClosures.WidgetDocsComponent(widgetId).Invoke);
    }
  }
}
