/*
 * Adds mobile-layout options to the settings-component builder: an Unregister flag in
 * parameterless and bool forms and a mobile-layout mode. Each is wrapped around the prior render
 * fragment.
 */
namespace DevExpress.DashboardBlazor.DslInternals
{
    using Fun.Blazor;
    using Microsoft.AspNetCore.Components;
    using Microsoft.FSharp.Core;
    using System;
    [Serializable]
    public class DxMobileLayoutBuilder<FunBlazorGeneric> : DxSettingsComponentBuilder<FunBlazorGeneric> where FunBlazorGeneric : IComponent
    {
        [CustomOperation("Unregister")]
        public AttrRenderFragment Unregister([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.UnregisterFragmentFourth(render).Invoke);
        [CustomOperation("Unregister")]
        public AttrRenderFragment Unregister([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.UnregisterFlagFragmentFourth(render, x).Invoke);
        /// <summary>
        /// The operation is named MobileLayoutEnabled but takes a MobileLayoutMode enum value, not
        /// a bool, and builds a MobileLayoutModeFragment.
        /// </summary>
        [CustomOperation("MobileLayoutEnabled")]
        public AttrRenderFragment MobileLayoutEnabled([InlineIfLambda] AttrRenderFragment render, DevExpress.DashboardWeb.MobileLayoutMode x) => new AttrRenderFragment(new d.n.DashboardBlazor.MobileLayoutModeFragment(render, x).Invoke);
    }
}
