/*
 * Holds one account: its number, type, caption and site, with object references for those keys and
 * collections of the rows that refer back to it.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public class Accounts
{
    public int Nr { get; set; }

    public int AccountTypeNr { get; set; }

    public string Caption { get; set; } = null!;

    public int SiteNr { get; set; }

    public virtual AccountTypes AccountTypeNrNavigation { get; set; } = null!;

    /// <summary>
    /// Actions names an account through both AccountNrTo and AccountNrFrom, so an account keeps one
    /// Actions collection for each side.
    /// </summary>
    public virtual ICollection<Actions> ActionsTo { get; set; } = new List<Actions>();

    public virtual ICollection<Actions> ActionsFrom { get; set; } = new List<Actions>();

    public virtual ICollection<Locations> Locations { get; set; } = new List<Locations>();

    public virtual ICollection<RoleActionAccounts> RoleActionAccountsAccountNrFromNavigation { get; set; } = new List<RoleActionAccounts>();

    public virtual ICollection<RoleActionAccounts> RoleActionAccountsAccountNrToNavigation { get; set; } = new List<RoleActionAccounts>();

    public virtual Sites SiteNrNavigation { get; set; }
}
