/*
 * Ties an AppUserRoles entry and an ActionTypes entry to two Accounts entries, one through
 * AccountNrFrom and one through AccountNrTo, with an optional Caption. All four keys are required
 * ints, so every navigation here is non-nullable.
 */
namespace LanriNor.Data;

public partial class RoleActionAccounts
{
    public int Nr { get; set; }

    public int ActionTypeNr { get; set; }

    public int UserRoleId { get; set; }

    public int AccountNrTo { get; set; }

    public int AccountNrFrom { get; set; }

    public string? Caption { get; set; }

    public virtual Accounts AccountNrFromNavigation { get; set; } = null!;

    public virtual Accounts AccountNrToNavigation { get; set; } = null!;

    public virtual ActionTypes ActionTypeNrNavigation { get; set; } = null!;

    public virtual AppUserRoles UserRole { get; set; } = null!;
}
