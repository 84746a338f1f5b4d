/*
 * Fun.Blazor DSL builders that set a snackbar component's Message parameter from several value
 * types. Each overload is the F# custom operation Message. It takes the attribute fragment built
 * so far and returns a new AttrRenderFragment that combines it with the Message content, so calls
 * chain inside a computation expression. SnackbarMessageRenderFragmentBuilder accepts a node, a
 * node sequence, a string, an int or a double, and all but the single node are first wrapped in a
 * NodeRenderFragment child. SnackbarMessageTextBuilder takes a MarkupString and hands it to one
 * writer together with the chain.
 */
namespace MudBlazor.DslInternals.Components.Snackbar.InternalComponents
{
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public class SnackbarMessageRenderFragmentBuilder<FunBlazorGeneric> : global::Fun.Blazor.ComponentWithDomAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : global::Microsoft.AspNetCore.Components.IComponent
  {
    [global::Microsoft.FSharp.Core.CustomOperationAttribute("Message")]
    public global::Fun.Blazor.AttrRenderFragment Message([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.NodeRenderFragment fragment)
    {
      // A single node goes straight to the Child writer along with render, with no intermediate
      // fragment.
      return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Child(render, "Message", fragment).Invoke);
    }
    [global::Microsoft.FSharp.Core.CustomOperationAttribute("Message")]
    public global::Fun.Blazor.AttrRenderFragment Message([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments)
    {
      global::Fun.Blazor.AttrRenderFragment _builderHelper;
      // The whole sequence becomes one NodeRenderFragment through the Nodes writer, so the
      // component gets a single Message child however many fragments are given.
      global::Fun.Blazor.NodeRenderFragment _internal = new global::Fun.Blazor.NodeRenderFragment(new global::AutocompleteRendering.AttrWriters.Nodes(fragments).Invoke);
      // The child is written onto the None starting fragment rather than onto render, and Chain
      // then joins it to render.
      _builderHelper = new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Child(global::AutocompleteRendering.AttrWriters.None, "Message", _internal).Invoke);
      return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Chain(render, _builderHelper).Invoke);
    }
    [global::Microsoft.FSharp.Core.CustomOperationAttribute("Message")]
    public global::Fun.Blazor.AttrRenderFragment Message([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, string x)
    {
      global::Fun.Blazor.AttrRenderFragment _builderHelper;
      global::Fun.Blazor.NodeRenderFragment _internal;
      // Boxing to object lets the Text writer take the string like any other content value.
      object x2 = x;
      _internal = new global::Fun.Blazor.NodeRenderFragment(new global::AutocompleteRendering.AttrWriters.Text(x2).Invoke);
      _builderHelper = new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Child(global::AutocompleteRendering.AttrWriters.None, "Message", _internal).Invoke);
      return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.FragmentBuilders.AttrFragmentSequence4(render, _builderHelper).Invoke);
    }
    [global::Microsoft.FSharp.Core.CustomOperationAttribute("Message")]
    public global::Fun.Blazor.AttrRenderFragment Message([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, int x)
    {
      global::Fun.Blazor.AttrRenderFragment _builderHelper;
      global::Fun.Blazor.NodeRenderFragment _internal;
      object x2 = x;
      // The int is boxed and goes through its own content and Message writers, and the result is
      // then paired with render.
      _internal = new global::Fun.Blazor.NodeRenderFragment(new global::AutocompleteRendering.FragmentBuilders.ContentFragment4(x2).Invoke);
      _builderHelper = new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.FragmentBuilders.MessageAttrFragment(_internal).Invoke);
      return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.FragmentBuilders.AttrFragmentPair2(render, _builderHelper).Invoke);
    }
    [global::Microsoft.FSharp.Core.CustomOperationAttribute("Message")]
    public global::Fun.Blazor.AttrRenderFragment Message([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, double x)
    {
      global::Fun.Blazor.AttrRenderFragment _builderHelper;
      global::Fun.Blazor.NodeRenderFragment _internal;
      object x2 = x;
      // The double is boxed and uses a separate content writer and Message writer from the int
      // overload, joined to render by its own chain writer.
      _internal = new global::Fun.Blazor.NodeRenderFragment(new global::AutocompleteRendering.FragmentBuilders.ContentOnlyFragment(x2).Invoke);
      _builderHelper = new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.FragmentBuilders.DefaultMessageAttrFragment(_internal).Invoke);
      return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.FragmentBuilders.AttrFragmentChain4(render, _builderHelper).Invoke);
    }
  }
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public class SnackbarMessageTextBuilder<FunBlazorGeneric> : global::Fun.Blazor.ComponentWithDomAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : global::Microsoft.AspNetCore.Components.IComponent
  {
    [global::Microsoft.FSharp.Core.CustomOperationAttribute("Message")]
    public global::Fun.Blazor.AttrRenderFragment Message([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.AspNetCore.Components.MarkupString x)
    {
      // The markup and render go to one writer together, without first building a separate child
      // node.
      return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.FragmentBuilders.MarkupAttrFragment(render, x).Invoke);
    }
  }
}
