/*
 * Adds wizard data-source switches to the settings-component builder. Each of the four switches is
 * a flag operation with two overloads. The parameterless overload builds a plain fragment type
 * from the prior render, and the bool overload builds a Flag-suffixed type that also carries the
 * value. Each operation wraps the render produced by the one before it.
 */
namespace DevExpress.DashboardBlazor.DslInternals
{
    using Fun.Blazor;
    using Microsoft.AspNetCore.Components;
    using Microsoft.FSharp.Core;
    using System;
    [Serializable]
    public class DxWizardSettingsBuilder<FunBlazorGeneric> : DxSettingsComponentBuilder<FunBlazorGeneric> where FunBlazorGeneric : IComponent
    {
        /// <summary>
        /// Example: EnableSqlDataSource with no argument wraps the render in
        /// EnableSqlDataSourceFragment. EnableSqlDataSource false wraps it in
        /// EnableSqlDataSourceFlagFragment together with false.
        /// </summary>
        [CustomOperation("EnableSqlDataSource")]
        public AttrRenderFragment EnableSqlDataSource([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.EnableSqlDataSourceFragment(render).Invoke);
        [CustomOperation("EnableSqlDataSource")]
        public AttrRenderFragment EnableSqlDataSource([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.EnableSqlDataSourceFlagFragment(render, x).Invoke);
        [CustomOperation("EnableJsonDataSource")]
        public AttrRenderFragment EnableJsonDataSource([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.EnableJsonDataSourceFragment(render).Invoke);
        [CustomOperation("EnableJsonDataSource")]
        public AttrRenderFragment EnableJsonDataSource([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.EnableJsonDataSourceFlagFragment(render, x).Invoke);
        [CustomOperation("EnableOlapDataSource")]
        public AttrRenderFragment EnableOlapDataSource([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.EnableOlapDataSourceFragment(render).Invoke);
        [CustomOperation("EnableOlapDataSource")]
        public AttrRenderFragment EnableOlapDataSource([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.EnableOlapDataSourceFlagFragment(render, x).Invoke);
        /// <summary>
        /// Every data-source switch follows this same pair shape. Adding another switch means
        /// adding both overloads under one CustomOperation name.
        /// </summary>
        [CustomOperation("EnableFederationDataSource")]
        public AttrRenderFragment EnableFederationDataSource([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.EnableFederationDataSourceFragment(render).Invoke);
        [CustomOperation("EnableFederationDataSource")]
        public AttrRenderFragment EnableFederationDataSource([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.EnableFederationDataSourceFlagFragment(render, x).Invoke);
    }
}
