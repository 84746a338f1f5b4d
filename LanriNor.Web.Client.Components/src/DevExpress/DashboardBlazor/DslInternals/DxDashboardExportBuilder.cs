using System;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using static d.n.DashboardBlazor;

namespace DevExpress.DashboardBlazor.DslInternals
{
    /// <summary>
    /// Each operation wraps the incoming render fragment in a new one that applies its own setting,
    /// so operations chain in the order they are written in the computation expression.
    /// </summary>
    [Serializable]
    public class DxDashboardExportBuilder<FunBlazorGeneric> : DxComplexSettingsComponentBuilder<FunBlazorGeneric>
        where FunBlazorGeneric : IComponent
    {
        /// <summary>
        /// 恢复/禁用UI 元素。
        /// </summary>
        [CustomOperation("Unregister")]
        public AttrRenderFragment Unregister([InlineIfLambda] AttrRenderFragment render)
        {
            // The overload without a flag lets the DSL write the operation bare; the flag overload
            // below takes an explicit value instead.
            return new AttrRenderFragment(new UnregisterFragment(render).Invoke);
        }

        /// <summary>
        /// 恢复/禁用UI 元素。
        /// </summary>
        [CustomOperation("Unregister")]
        public AttrRenderFragment Unregister([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Same operation name as above; the compiler picks this overload when a bool follows
            // the operation, so both must keep the same CustomOperation name.
            return new AttrRenderFragment(new UnregisterFlagFragment(render, x).Invoke);
        }

        /// <summary>
        /// Allows users to export the entire dashboard to PNG, PDF, and cross-platform formats (DSX). false to hide the element in the Toolbar and disable for keyboard access.
        /// </summary>
        [CustomOperation("AllowExportDashboard")]
        public AttrRenderFragment AllowExportDashboard([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form of the operation, for switching the toolbar export feature on without
            // passing a value.
            return new AttrRenderFragment(new AllowExportDashboardFragment(render).Invoke);
        }

        /// <summary>
        /// Allows users to export the entire dashboard to PNG, PDF, and cross-platform formats (DSX). false to hide the element in the Toolbar and disable for keyboard access.
        /// </summary>
        [CustomOperation("AllowExportDashboard")]
        public AttrRenderFragment AllowExportDashboard([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Passing false hides the element in the Toolbar and turns off keyboard access, per
            // the summary above.
            return new AttrRenderFragment(new AllowExportDashboardFlagFragment(render, x).Invoke);
        }

        /// <summary>
        /// Allows users to export selected dashboard items to PNG, PDF or XLSX formats. false to hide in the Toolbar and disable for keyboard access.
        /// </summary>
        [CustomOperation("AllowExportDashboardItems")]
        public AttrRenderFragment AllowExportDashboardItems([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form for exporting single dashboard items, independent of whole-dashboard
            // export.
            return new AttrRenderFragment(new AllowExportDashboardItemsFragment(render).Invoke);
        }

        /// <summary>
        /// Allows users to export selected dashboard items to PNG, PDF or XLSX formats. false to hide in the Toolbar and disable for keyboard access.
        /// </summary>
        [CustomOperation("AllowExportDashboardItems")]
        public AttrRenderFragment AllowExportDashboardItems([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Overloads differ only by the trailing bool, so adding another parameter shape here
            // must not clash with the F# overload resolution of this name.
            return new AttrRenderFragment(new AllowExportDashboardItemsFlagFragment(render, x).Invoke);
        }
    }
}
