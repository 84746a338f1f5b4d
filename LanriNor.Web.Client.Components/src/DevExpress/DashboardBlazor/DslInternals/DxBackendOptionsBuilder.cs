using System;
using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using static d.n.DashboardBlazor;

namespace DevExpress.DashboardBlazor.DslInternals
{
    /// <summary>
    /// Holds the headers sent to the data backend.
    /// </summary>
    [Serializable]
    public class DxBackendOptionsBuilder<FunBlazorGeneric> : DxSettingsComponentBuilder<FunBlazorGeneric>
        where FunBlazorGeneric : IComponent
    {
        /// <summary>
        /// Gets or sets the dictionary with HTTP request headers that should be sent to the data service.
        /// </summary>
        [CustomOperation("RequestHttpHeaders")]
        public AttrRenderFragment RequestHttpHeaders(
            [InlineIfLambda] AttrRenderFragment render,
            Dictionary<string, string> x)
        {
            // Wraps the same Dictionary instance given, so later changes to it can show in the
            // headers sent.
            return new AttrRenderFragment(new RequestHttpHeadersFragment(render, x).Invoke);
        }
    }
}
