using System;
using DevExpress.DashboardCommon;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using static d.n.DashboardBlazor;

namespace DevExpress.DashboardBlazor.DslInternals
{
    /// <summary>
    /// Image export settings; ShowTitle and ScaleFactor here use their own fragment types, distinct
    /// from the PDF builder's.
    /// </summary>
    [Serializable]
    public class DxImageExportOptionsBuilder<FunBlazorGeneric> : DxComplexSettingsComponentBuilder<FunBlazorGeneric>
        where FunBlazorGeneric : IComponent
    {
        /// <summary>
        /// If enabled, the Dashboard Title appears above the chosen selection.
        /// </summary>
        [CustomOperation("ShowTitle")]
        public AttrRenderFragment ShowTitle([InlineIfLambda] AttrRenderFragment render, DevExpress.Utils.DefaultBoolean x)
        {
            // DefaultBoolean is three-state, so besides true and false this can leave the choice
            // to the dashboard default.
            return new AttrRenderFragment(new ShowTitleFragment(render, x).Invoke);
        }

        /// <summary>
        /// A resolution in dots per inch. The default value is 300 dpi.
        /// </summary>
        [CustomOperation("Resolution")]
        public AttrRenderFragment Resolution([InlineIfLambda] AttrRenderFragment render, int x)
        {
            // Dots per inch; the value passes unchecked, so zero or negative values reach the
            // dashboard as given.
            return new AttrRenderFragment(new ResolutionFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets the exporting format.
        /// </summary>
        [CustomOperation("Format")]
        public AttrRenderFragment Format([InlineIfLambda] AttrRenderFragment render, DashboardExportImageFormat x)
        {
            // Picks the image format from DashboardExportImageFormat.
            return new AttrRenderFragment(new ImageFormatFragment(render, x).Invoke);
        }

        /// <summary>
        /// A scale factor, which is applied when exporting.
        /// </summary>
        [CustomOperation("ScaleFactor")]
        public AttrRenderFragment ScaleFactor([InlineIfLambda] AttrRenderFragment render, float x)
        {
            // A float multiplier on the exported size; 2 doubles it, so a 400 px item becomes 800
            // px.
            return new AttrRenderFragment(new ScaleFactorFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether filter values should be included in exported image.
        /// </summary>
        [CustomOperation("ExportFilters")]
        public AttrRenderFragment ExportFilters([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form of the filters switch.
            return new AttrRenderFragment(new ExportFiltersFragment(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether filter values should be included in exported image.
        /// </summary>
        [CustomOperation("ExportFilters")]
        public AttrRenderFragment ExportFilters([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form of the filters switch.
            return new AttrRenderFragment(new ExportFiltersFlagFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether parameter values should be included in exported image.
        /// </summary>
        [CustomOperation("ExportParameters")]
        public AttrRenderFragment ExportParameters([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form of the parameters switch.
            return new AttrRenderFragment(new ExportParametersFragment(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether parameter values should be included in exported image.
        /// </summary>
        [CustomOperation("ExportParameters")]
        public AttrRenderFragment ExportParameters([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form of the parameters switch.
            return new AttrRenderFragment(new ExportParametersFlagFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether hidden parameter values should be included in exported file. Use the ExportParameters property to specify whether to export parameter values. Available only for the PDF export format.
        /// </summary>
        [CustomOperation("IncludeHiddenParameters")]
        public AttrRenderFragment IncludeHiddenParameters([InlineIfLambda] AttrRenderFragment render)
        {
            // Has effect only when ExportParameters is on, and only for PDF.
            return new AttrRenderFragment(new IncludeHiddenParametersFragment(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether hidden parameter values should be included in exported file. Use the ExportParameters property to specify whether to export parameter values. Available only for the PDF export format.
        /// </summary>
        [CustomOperation("IncludeHiddenParameters")]
        public AttrRenderFragment IncludeHiddenParameters([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form; still depends on ExportParameters being on.
            return new AttrRenderFragment(new IncludeHiddenParametersFlagFragment(render, x).Invoke);
        }
    }
}
