/*
 * Links one Sites entry to one AppUserRoles entry by their integer keys.
 */
namespace LanriNor.Data;

public partial class SiteUserRoleLinks
{
    public int SiteNr { get; set; }

    public int UserRoleId { get; set; }

    public virtual Sites SiteNrNavigation { get; set; } = null!;

    public virtual AppUserRoles UserRole { get; set; } = null!;
}
