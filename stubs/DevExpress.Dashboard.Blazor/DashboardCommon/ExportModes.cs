// Stand-in for the DevExpress.DashboardCommon export value types (DevExpress dashboard, not served
// here) that the project's generated export-option builders take as parameter types. No value of
// them is named by the code.
namespace DevExpress.DashboardCommon
{
    public enum ChartExportSizeMode
    {
    }

    public enum DashboardExportDocumentScaleMode
    {
    }

    public enum DashboardExportImageFormat
    {
    }

    public enum DashboardExportPageLayout
    {
    }

    public enum DashboardStateExcelExportPosition
    {
    }

    public enum DashboardStateExportPosition
    {
    }

    public enum ExcelFormat
    {
    }

    public enum MapExportSizeMode
    {
    }

    public enum RangeFilterExportSizeMode
    {
    }

    public enum TreemapExportSizeMode
    {
    }
}
