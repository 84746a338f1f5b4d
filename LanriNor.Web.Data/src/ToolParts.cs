/*
 * Places one Parts entry at position Pos within a tool, with Nbr and How describing that use and
 * four optional Adj float values on the placement.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public class ToolParts
{
    public int ToolNr { get; set; }

    public short Pos { get; set; }

    public int PartId { get; set; }

    public short Nbr { get; set; }

    public string? How { get; set; }

    /// <summary>
    /// The Adj values are nullable, so null means nothing was stored, which is distinct from an
    /// adjustment of 0.
    /// </summary>
    public float? AdjDmval { get; set; }

    public float? AdjZval { get; set; }

    public float? AdjArcVal { get; set; }

    public float? AdjXval { get; set; }

    public virtual Parts Part { get; set; } = null!;

    public virtual Tools ToolNrNavigation { get; set; } = null!;

    /// <summary>
    /// Starts as an empty List, so a new part placement has no coordinate systems rather than a
    /// null collection.
    /// </summary>
    public virtual ICollection<ToolPartCoordinateSystems> ToolPartCoordinateSystems { get; set; } = new List<ToolPartCoordinateSystems>();
}
