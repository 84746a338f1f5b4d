// Stand-in for DevExpress.DashboardWeb.WorkingMode (DevExpress dashboard, not served here): the
// dashboard component's mode, edited in the designer or shown in the viewer.
namespace DevExpress.DashboardWeb
{
    public enum WorkingMode
    {
        Designer,
        Viewer
    }
}
