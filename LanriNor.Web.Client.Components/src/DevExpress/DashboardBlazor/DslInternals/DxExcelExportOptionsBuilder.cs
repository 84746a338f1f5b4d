/*
 * Adds Excel export options to the settings-component builder: an ExcelFormat enum, a string
 * separator, a DashboardStateExcelExportPosition enum, and three flags in parameterless and bool
 * forms. Each operation wraps the prior render fragment together with its argument in a new
 * fragment object and returns that object's Invoke.
 */
namespace DevExpress.DashboardBlazor.DslInternals
{
    using Fun.Blazor;
    using Microsoft.AspNetCore.Components;
    using Microsoft.FSharp.Core;
    using System;
    [Serializable]
    public class DxExcelExportOptionsBuilder<FunBlazorGeneric> : DxSettingsComponentBuilder<FunBlazorGeneric> where FunBlazorGeneric : IComponent
    {
        /// <summary>
        /// Takes the ExcelFormat enum. Any enum value, including an out-of-range cast, is forwarded
        /// without a check here.
        /// </summary>
        [CustomOperation("Format")]
        public AttrRenderFragment Format([InlineIfLambda] AttrRenderFragment render, DevExpress.DashboardCommon.ExcelFormat x) => new AttrRenderFragment(new d.n.DashboardBlazor.ExcelImageFormatFragment(render, x).Invoke);
        /// <summary>
        /// The separator is a string rather than a char, so empty or multi-character separators are
        /// accepted here unchecked.
        /// </summary>
        [CustomOperation("CsvValueSeparator")]
        public AttrRenderFragment CsvValueSeparator([InlineIfLambda] AttrRenderFragment render, string x) => new AttrRenderFragment(new d.n.DashboardBlazor.CsvValueSeparatorFragment(render, x).Invoke);
        /// <summary>
        /// The position enum is forwarded as given, with no range check in this builder.
        /// </summary>
        [CustomOperation("DashboardStatePosition")]
        public AttrRenderFragment DashboardStatePosition([InlineIfLambda] AttrRenderFragment render, DevExpress.DashboardCommon.DashboardStateExcelExportPosition x) => new AttrRenderFragment(new d.n.DashboardBlazor.ExcelDashboardStatePositionFragment(render, x).Invoke);
        /// <summary>
        /// ExportFilters, ExportParameters and IncludeHiddenParameters all build Third-suffixed
        /// fragment types. Their bool overloads build the Flag variant, so omitting the argument
        /// and passing true go through different types.
        /// </summary>
        [CustomOperation("ExportFilters")]
        public AttrRenderFragment ExportFilters([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.ExportFiltersFragmentThird(render).Invoke);
        [CustomOperation("ExportFilters")]
        public AttrRenderFragment ExportFilters([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.ExportFiltersFlagFragmentThird(render, x).Invoke);
        [CustomOperation("ExportParameters")]
        public AttrRenderFragment ExportParameters([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.ExportParametersFragmentThird(render).Invoke);
        [CustomOperation("ExportParameters")]
        public AttrRenderFragment ExportParameters([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.ExportParametersFlagFragmentThird(render, x).Invoke);
        [CustomOperation("IncludeHiddenParameters")]
        public AttrRenderFragment IncludeHiddenParameters([InlineIfLambda] AttrRenderFragment render) => new AttrRenderFragment(new d.n.DashboardBlazor.IncludeHiddenParametersFragmentThird(render).Invoke);
        [CustomOperation("IncludeHiddenParameters")]
        public AttrRenderFragment IncludeHiddenParameters([InlineIfLambda] AttrRenderFragment render, bool x) => new AttrRenderFragment(new d.n.DashboardBlazor.IncludeHiddenParametersFlagFragmentThird(render, x).Invoke);
    }
}
