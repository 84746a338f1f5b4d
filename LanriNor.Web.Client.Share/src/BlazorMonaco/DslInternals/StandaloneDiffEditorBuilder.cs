/*
 * Adds a ConstructionOptions operation to the diff editor DSL for any component type: the caller's
 * F# function from StandaloneDiffEditor to StandaloneDiffEditorConstructionOptions is adapted to a
 * Func, wrapped as its own attribute fragment, then joined with the fragment built so far.
 */
namespace BlazorMonaco.DslInternals
{
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public class StandaloneDiffEditorBuilder<FunBlazorGeneric> : global::BlazorMonaco.DslInternals.DiffEditorBuilder<FunBlazorGeneric> where FunBlazorGeneric : global::Microsoft.AspNetCore.Components.IComponent
    {
        /// <summary>
        /// render is the fragment accumulated by earlier operations in the same expression, and the
        /// returned fragment takes its place for the next one.
        /// </summary>
        [global::Microsoft.FSharp.Core.CustomOperationAttribute("ConstructionOptions")]
        public global::Fun.Blazor.AttrRenderFragment ConstructionOptions([global::Microsoft.FSharp.Core.InlineIfLambdaAttribute()] global::Fun.Blazor.AttrRenderFragment render, global::Microsoft.FSharp.Core.FSharpFunc<global::BlazorMonaco.Editor.StandaloneDiffEditor, global::BlazorMonaco.Editor.StandaloneDiffEditorConstructionOptions> fn)
        {
            // The fragment factory takes a System.Func, so the F# closure is wrapped by
            // EditorOptionsInvoker first.
            var optionsFactory = new global::System.Func<global::BlazorMonaco.Editor.StandaloneDiffEditor, global::BlazorMonaco.Editor.StandaloneDiffEditorConstructionOptions>(new global::MonacoEvents.Builders.EditorOptionsInvoker(fn).Invoke);
            var optionsFragment = new global::Fun.Blazor.AttrRenderFragment(new global::MonacoEvents.Builders.RenderFragmentFactory(optionsFactory).Invoke);
            return new global::Fun.Blazor.AttrRenderFragment(new global::MonacoEvents.Builders.RenderFragmentCombiner(render, optionsFragment).Invoke);
        }
    }
}
