/*
 * Adds two data-request options to the settings-component builder. Each takes an enum value and
 * wraps the prior render fragment with it, in the same pattern as the other builders.
 */
namespace DevExpress.DashboardBlazor.DslInternals
{
    using Fun.Blazor;
    using Microsoft.AspNetCore.Components;
    using Microsoft.FSharp.Core;
    using System;
    [Serializable]
    public class DxDataRequestOptionsBuilder<FunBlazorGeneric> : DxSettingsComponentBuilder<FunBlazorGeneric> where FunBlazorGeneric : IComponent
    {
        /// <summary>
        /// Unlike the flag options, neither operation has a parameterless form, so a value must
        /// always be supplied.
        /// </summary>
        [CustomOperation("ItemDataRequestMode")]
        public AttrRenderFragment ItemDataRequestMode([InlineIfLambda] AttrRenderFragment render, DevExpress.DashboardWeb.ItemDataRequestMode x) => new AttrRenderFragment(new d.n.DashboardBlazor.ItemDataRequestModeFragment(render, x).Invoke);
        [CustomOperation("ItemDataLoadingMode")]
        public AttrRenderFragment ItemDataLoadingMode([InlineIfLambda] AttrRenderFragment render, DevExpress.DashboardWeb.ItemDataLoadingMode x) => new AttrRenderFragment(new d.n.DashboardBlazor.ItemDataLoadingModeFragment(render, x).Invoke);
    }
}
