/*
 * Link record pairing a user role with an NC machine through two int keys and their navigations.
 */
namespace LanriNor.Data;

public partial class NcroleMachines
{
    public int UserRoleId { get; set; }

    public int NcmachineNr { get; set; }

    public virtual Ncmachines NcmachineNrNavigation { get; set; }

    public virtual AppUserRoles UserRole { get; set; }
}
