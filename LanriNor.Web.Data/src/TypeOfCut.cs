/*
 * Lookup keyed by an int Nr, with its text in TypeOfCut1, since C# forbids a member named like its
 * class, and the CutData entries that use it.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public class TypeOfCut
{
    public int Nr { get; set; }

    public string? TypeOfCut1 { get; set; }

    public virtual ICollection<CutData> CutData { get; set; } = new List<CutData>();
}
