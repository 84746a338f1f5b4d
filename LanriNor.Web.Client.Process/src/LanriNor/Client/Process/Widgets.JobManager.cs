using Fun.Blazor;
using LanriNor.Client.Components;

namespace LanriNor.Client.Process
{
    public static partial class Widgets
    {
        /// <summary>The job manager: the job list beside the selected job's table.</summary>
        public static NodeRenderFragment jobManagerWidget(WidgetViewProp props) =>
            LanriNor.Client.Process.Job.JobManager.Home();
    }
}
