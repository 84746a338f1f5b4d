/*
 * Adds data-inspector options to the settings-component builder, in the same scheme as the
 * dashboard builder: each operation wraps the prior render fragment in a new fragment object and
 * returns that object's Invoke. Each option here is a flag offered in a parameterless and a bool
 * form.
 */
namespace DevExpress.DashboardBlazor.DslInternals
{
    using Fun.Blazor;
    using Microsoft.AspNetCore.Components;
    using Microsoft.FSharp.Core;
    using System;
    [Serializable]
    public class DxDataInspectorBuilder<FunBlazorGeneric> : DxSettingsComponentBuilder<FunBlazorGeneric> where FunBlazorGeneric : IComponent
    {
        /// <summary>
        /// Unregister here builds Third-suffixed fragment types, while the mobile layout builder's
        /// Unregister builds Fourth-suffixed ones, so the two operations do not share a fragment
        /// type.
        /// </summary>
        [CustomOperation("Unregister")]
        public AttrRenderFragment Unregister([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.UnregisterFragmentThird(render).Invoke);
        [CustomOperation("Unregister")]
        public AttrRenderFragment Unregister([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.UnregisterFlagFragmentThird(render, x).Invoke);
        /// <summary>
        /// AllowInspectAggregatedData and AllowInspectRawData are separate operations with separate
        /// fragment types, and each must be set on its own.
        /// </summary>
        [CustomOperation("AllowInspectAggregatedData")]
        public AttrRenderFragment AllowInspectAggregatedData([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.AllowInspectAggregatedDataFragment(render).Invoke);
        [CustomOperation("AllowInspectAggregatedData")]
        public AttrRenderFragment AllowInspectAggregatedData([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.AllowInspectAggregatedDataFlagFragment(render, x).Invoke);
        [CustomOperation("AllowInspectRawData")]
        public AttrRenderFragment AllowInspectRawData([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.AllowInspectRawDataFragment(render).Invoke);
        [CustomOperation("AllowInspectRawData")]
        public AttrRenderFragment AllowInspectRawData([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.AllowInspectRawDataFlagFragment(render, x).Invoke);
    }
}
