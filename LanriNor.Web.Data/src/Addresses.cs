/*
 * Stores one address with a caption, contact fields and text, and lists the actions and
 * commissions that point to it through their nullable AddressNr.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public class Addresses
{
    public int Nr { get; set; }

    public string Caption { get; set; }

    public string Address { get; set; }

    public string Tel { get; set; }

    public string Fax { get; set; }

    public string Email { get; set; }

    public string Text { get; set; }

    public string Rem { get; set; }

    public virtual ICollection<Actions> Actions { get; set; } = new List<Actions>();

    public virtual ICollection<Commissions> Commissions { get; set; } = new List<Commissions>();
}
