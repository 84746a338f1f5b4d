/*
 * Links an AppUserRoles entry to an NcobjectTypeVerbs entry, keeping both the integer keys and the
 * object references.
 */
namespace LanriNor.Data;

public partial class NcroleObjectTypeVerbs
{
    public int UserRoleId { get; set; }

    public int NcobjectTypeVerbNr { get; set; }

    public virtual NcobjectTypeVerbs NcobjectTypeVerbNrNavigation { get; set; } = null!;

    public virtual AppUserRoles UserRole { get; set; } = null!;
}
