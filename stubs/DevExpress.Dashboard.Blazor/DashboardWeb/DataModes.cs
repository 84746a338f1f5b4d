// Stand-in for the DevExpress.DashboardWeb value types (DevExpress dashboard, not served here)
// that the project's generated dashboard builders take as parameter types. No value of them is
// named by the code.
namespace DevExpress.DashboardWeb
{
    public enum ItemDataLoadingMode
    {
    }

    public enum ItemDataRequestMode
    {
    }

    public enum LimitVisibleDataMode
    {
    }

    public enum MobileLayoutMode
    {
    }
}
