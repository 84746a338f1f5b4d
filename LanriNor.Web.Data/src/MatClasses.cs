/*
 * Material class within a MatGroups2 group, with a position, a description, Quality and Dmc
 * strings, and CutData, Materials and ToolLists collections.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class MatClasses
{
    public int Nr { get; set; }

    public int MatGroup2Nr { get; set; }

    /// <summary>
    /// A short that defaults to 0; no member of this type orders anything by it.
    /// </summary>
    public short Pos { get; set; }

    public string Description { get; set; }

    public string Quality { get; set; }

    public string Dmc { get; set; }

    public virtual MatGroups2 MatGroup2NrNavigation { get; set; }

    public virtual ICollection<CutData> CutData { get; set; } = new List<CutData>();

    public virtual ICollection<Materials> Materials { get; set; } = new List<Materials>();

    public virtual ICollection<ToolLists> ToolLists { get; set; } = new List<ToolLists>();
}
