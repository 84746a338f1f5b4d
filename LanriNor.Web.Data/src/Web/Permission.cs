namespace LanriNor.Data.Web;

/// <summary>
/// One right of a role on a target: Target is "Category", "Dashboard" or "ModifyPermission";
/// TargetId holds the category or dashboard id as text.
/// </summary>
public partial class Permission
{
    public int Id { get; set; }

    public int RoleId { get; set; }

    public string Target { get; set; } = null!;

    public string? TargetId { get; set; }

    public int Right { get; set; }
}
