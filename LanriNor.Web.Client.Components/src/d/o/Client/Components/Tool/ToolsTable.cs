namespace d.o.Client.Components.Tool;

/// <summary>
/// The storage type of the tools table's module: the table's column quotations name it as the
/// type whose assembly they are read from.
/// </summary>
internal static class ToolsTable
{
}
