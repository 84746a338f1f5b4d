namespace BlazorMonaco
{
    /// <summary>
    /// AutoOpen makes these builder values available to F# callers without naming the module.
    /// </summary>
    [global::Microsoft.FSharp.Core.AutoOpenAttribute()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class DslCEInstances
    {
        /// <summary>
        /// Returns the shared ModelBuilder instance; every access
        /// yields that same object.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::BlazorMonaco.DslCE.ModelCE DiffEditorDsl { get { return global::MonacoEvents.Builders.ModelBuilder; } }
        /// <summary>
        /// Returns EditorBuilder.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::BlazorMonaco.DslCE.EditorCE EditorDsl { get { return global::MonacoEvents.Builders.EditorBuilder; } }
        /// <summary>
        /// Returns ContentBuilder.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::BlazorMonaco.DslCE.ContentCE ModelDsl { get { return global::MonacoEvents.Builders.ContentBuilder; } }
        /// <summary>
        /// Returns LanguageBuilder.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::BlazorMonaco.DslCE.LanguageCE ViewDsl { get { return global::MonacoEvents.Builders.LanguageBuilder; } }
        /// <summary>
        /// Returns OptionsBuilder.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static global::BlazorMonaco.DslCE.OptionsCE ThemeDsl { get { return global::MonacoEvents.Builders.OptionsBuilder; } }
    }
}
