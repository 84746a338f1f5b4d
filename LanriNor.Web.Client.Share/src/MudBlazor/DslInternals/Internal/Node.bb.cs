/*
 * A Fun.Blazor DSL builder for an input adornment component. Each of its F# custom operations
 * takes the attribute fragment accumulated so far and returns a new AttrRenderFragment that also
 * writes one component parameter. Some operations use the generic Value writer with the parameter
 * name given as a string, while others use writers of their own. The click operation is overloaded
 * for a synchronous handler returning Unit and an asynchronous one returning Task<Unit>, and the
 * return type of the F# lambda decides which is used.
 */
namespace MudBlazor.DslInternals.Internal
{
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public class MudInputAdornmentBuilder<FunBlazorGeneric> : global::Fun.Blazor.ComponentWithDomAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : global::Microsoft.AspNetCore.Components.IComponent
  {
    [global::Microsoft.FSharp.Core.CustomOperationAttribute("Text")]
    public global::Fun.Blazor.AttrRenderFragment Text([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, string x)
    {
      // Text and Icon both take a string but go to separate writers, so each sets its own
      // parameter.
      return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.FragmentBuilders.TextAttribute(render, x).Invoke);
    }
    [global::Microsoft.FSharp.Core.CustomOperationAttribute("Icon")]
    public global::Fun.Blazor.AttrRenderFragment Icon([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, string x)
    {
      return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.FragmentBuilders.IconAttribute(render, x).Invoke);
    }
    [global::Microsoft.FSharp.Core.CustomOperationAttribute("Edge")]
    public global::Fun.Blazor.AttrRenderFragment Edge([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, global::MudBlazor.Edge x)
    {
      // The parameter name is passed as a plain string, so renaming the component's parameter
      // would not be caught at compile time. The same holds for AriaLabel below.
      return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<global::MudBlazor.Edge>(render, "Edge", x).Invoke);
    }
    [global::Microsoft.FSharp.Core.CustomOperationAttribute("Size")]
    public global::Fun.Blazor.AttrRenderFragment Size([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, global::MudBlazor.Size x)
    {
      return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.FragmentBuilders.SizeAttribute(render, x).Invoke);
    }
    [global::Microsoft.FSharp.Core.CustomOperationAttribute("Color")]
    public global::Fun.Blazor.AttrRenderFragment Color([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, global::MudBlazor.Color x)
    {
      return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.FragmentBuilders.ColorAttribute(render, x).Invoke);
    }
    [global::Microsoft.FSharp.Core.CustomOperationAttribute("AriaLabel")]
    public global::Fun.Blazor.AttrRenderFragment AriaLabel([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, string x)
    {
      return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Value<string>(render, "AriaLabel", x).Invoke);
    }
    [global::Microsoft.FSharp.Core.CustomOperationAttribute("AdornmentClick")]
    public global::Fun.Blazor.AttrRenderFragment AdornmentClick([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs, global::Microsoft.FSharp.Core.Unit> fn)
    {
      // The handler returns Unit, so the Event writer receives a synchronous function for
      // AdornmentClick.
      return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.Event<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(render, "AdornmentClick", fn).Invoke);
    }
    [global::Microsoft.FSharp.Core.CustomOperationAttribute("AdornmentClick")]
    public global::Fun.Blazor.AttrRenderFragment AdornmentClick([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Fun.Blazor.AttrRenderFragment render, [global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> fn)
    {
      // F# overload resolution picks this version when the lambda returns Task<Unit>, which sends
      // it to EventTask instead of Event.
      return new global::Fun.Blazor.AttrRenderFragment(new global::AutocompleteRendering.AttrWriters.EventTask<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(render, "AdornmentClick", fn).Invoke);
    }
  }
}
