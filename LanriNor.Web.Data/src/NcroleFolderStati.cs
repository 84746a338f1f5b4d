/*
 * Link record pairing a user role with a folder status through two int keys and their navigations,
 * with no Nr of its own.
 */
namespace LanriNor.Data;

public partial class NcroleFolderStati
{
    public int UserRoleId { get; set; }

    public int NcfolderStatusNr { get; set; }

    public virtual NcfolderStati NcfolderStatusNrNavigation { get; set; }

    public virtual AppUserRoles UserRole { get; set; }
}
