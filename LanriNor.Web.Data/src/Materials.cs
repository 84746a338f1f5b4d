/*
 * One material within a MatClasses entry, with description and quality, a set of designation
 * strings under the short names Din through User, and its CutData collection.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class Materials
{
    /// <summary>
    /// Nr and MatClassNr are non-nullable ints, so every material carries a class number, which
    /// reads 0 until it is set.
    /// </summary>
    public int Nr { get; set; }

    public int MatClassNr { get; set; }

    public string Description { get; set; }

    public string Quality { get; set; }

    public string StNr { get; set; }

    public string Din { get; set; }

    public string Afnor { get; set; }

    public string Bs { get; set; }

    public string Uni { get; set; }

    public string Jis { get; set; }

    public string Ss { get; set; }

    public string Gost { get; set; }

    public string Uns { get; set; }

    public string Usa { get; set; }

    public string User { get; set; }

    public virtual MatClasses MatClassNrNavigation { get; set; }

    public virtual ICollection<CutData> CutData { get; set; } = new List<CutData>();
}
