// Stand-in for DevExpress.Utils.DefaultBoolean (DevExpress, not served here): a parameter type of
// the project's generated dashboard builders. No value of it is named by the code.
namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
    }
}
