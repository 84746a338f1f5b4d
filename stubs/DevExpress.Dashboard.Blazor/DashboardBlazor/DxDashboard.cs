// Stand-in for DevExpress.DashboardBlazor.DxDashboard (DevExpress dashboard, not served here). No
// dashboard renderer: a plain placeholder that names the dashboard it was given, its working mode
// and its endpoint, and renders its child content (settings and scripts). Other attributes, such
// as style, go on the placeholder element.
using System.Collections.Generic;
using DevExpress.DashboardWeb;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.DashboardBlazor
{
    public class DxDashboard : ComponentBase
    {
        [Parameter] public string Endpoint { get; set; }

        [Parameter] public string DashboardId { get; set; }

        [Parameter] public WorkingMode WorkingMode { get; set; }

        [Parameter] public EventCallback<WorkingMode> WorkingModeChanged { get; set; }

        [Parameter] public bool ShowConfirmationOnBrowserClosing { get; set; }

        [Parameter] public RenderFragment ChildContent { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> Attributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddMultipleAttributes(1, Attributes);
            builder.AddAttribute(2, "class", "dx-dashboard-placeholder");
            builder.AddAttribute(3, "data-dashboard-id", DashboardId);
            builder.AddAttribute(4, "data-working-mode", WorkingMode.ToString());
            builder.OpenElement(5, "p");
            builder.AddContent(6, "Dashboard " + DashboardId + " (" + WorkingMode + ")");
            builder.CloseElement();
            builder.OpenElement(7, "small");
            builder.AddContent(8, Endpoint);
            builder.CloseElement();
            builder.AddContent(9, ChildContent);
            builder.CloseElement();
        }
    }
}
