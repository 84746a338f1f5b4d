/*
 * Supplies operations for a JS customization component, built on ComponentWithDomAttrBuilder
 * rather than the settings-component builder. It offers a scripts-loading callback in unit and
 * Task forms and a string identifier, each wrapped around the prior render fragment.
 */
namespace DevExpress.DashboardBlazor.DslInternals
{
    using Fun.Blazor;
    using Microsoft.AspNetCore.Components;
    using Microsoft.FSharp.Core;
    using System;
    using System.Threading.Tasks;
    [Serializable]
    public class DxJSCustomizationBuilder<FunBlazorGeneric> : ComponentWithDomAttrBuilder<FunBlazorGeneric> where FunBlazorGeneric : IComponent
    {
        /// <summary>
        /// The callback receives ScriptsLoadingEventArgs. Its return type, unit or
        /// Task&lt;unit&gt;, selects between this overload and the next.
        /// </summary>
        [CustomOperation("OnScriptsLoading")]
        public AttrRenderFragment OnScriptsLoading([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ScriptsLoadingEventArgs, Unit> fn) => new AttrRenderFragment(new d.n.DashboardBlazor.OnScriptsLoadingFragment(render, fn).Invoke);
        [CustomOperation("OnScriptsLoading")]
        public AttrRenderFragment OnScriptsLoading([InlineIfLambda] AttrRenderFragment render, [InlineIfLambda] FSharpFunc<ScriptsLoadingEventArgs, Task<Unit>> fn) => new AttrRenderFragment(new d.n.DashboardBlazor.OnScriptsLoadingTaskFragment(render, fn).Invoke);
        /// <summary>
        /// The identifier string is forwarded unchanged, with no null or empty check here.
        /// </summary>
        [CustomOperation("Identifier")]
        public AttrRenderFragment Identifier([InlineIfLambda] AttrRenderFragment render, string x) => new AttrRenderFragment(new d.n.DashboardBlazor.IdentifierFragment(render, x).Invoke);
    }
}
