/*
 * Links an AppUserRoles entry to an NcobjectTypes entry, keeping both the integer keys and the
 * object references.
 */
namespace LanriNor.Data;

public partial class NcroleObjectTypes
{
    public int UserRoleId { get; set; }

    public int NcobjectTypeNr { get; set; }

    public virtual NcobjectTypes NcobjectTypeNrNavigation { get; set; } = null!;

    public virtual AppUserRoles UserRole { get; set; } = null!;
}
