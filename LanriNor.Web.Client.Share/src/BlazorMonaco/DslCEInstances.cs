/*
 * Publishes five computation-expression builder values for F# callers, each a getter that returns
 * an instance held in MonacoEvents.Builders. Nothing is created or cached here: every read goes to
 * the static member named in the getter, and the pairing follows that member rather than the
 * property name, so DiffEditorDsl reads ModelBuilder and ThemeDsl reads OptionsBuilder.
 */
namespace BlazorMonaco
{
    /// <summary>
    /// AutoOpen lets F# code that opens BlazorMonaco use DiffEditorDsl and the rest without the
    /// DslCEInstances prefix.
    /// </summary>
    [global::Microsoft.FSharp.Core.AutoOpenAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class DslCEInstances
    {
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::BlazorMonaco.DslCE.DiffEditorComputation DiffEditorDsl { get { return global::MonacoEvents.Builders.ModelBuilder; } }
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::BlazorMonaco.DslCE.EditorComputation EditorDsl { get { return global::MonacoEvents.Builders.EditorBuilder; } }
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::BlazorMonaco.DslCE.ModelComputation ModelDsl { get { return global::MonacoEvents.Builders.ContentBuilder; } }
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::BlazorMonaco.DslCE.ViewComputation ViewDsl { get { return global::MonacoEvents.Builders.LanguageBuilder; } }
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::BlazorMonaco.DslCE.ThemeComputation ThemeDsl { get { return global::MonacoEvents.Builders.OptionsBuilder; } }
    }
}
