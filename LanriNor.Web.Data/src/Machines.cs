/*
 * Machine record: four float values Fmax, Smax, Pmax and Stability, numbering settings, preset
 * strings, fifteen numbered comment strings, several switches, optional MatchCodes and Parts
 * links, and collections of Locations, ToolLists and Tools. The class holds data only.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class Machines
{
    public int Nr { get; set; }

    public string Name { get; set; }

    public string Rem { get; set; }

    /// <summary>
    /// MatchC and Clutch are nullable keys sitting beside MatchCNavigation and ClutchNavigation;
    /// ClutchNavigation is typed Parts rather than a type of its own.
    /// </summary>
    public int? MatchC { get; set; }

    public int? Clutch { get; set; }

    /// <summary>
    /// Non-nullable floats default to 0 on a new instance, so an unset value cannot be told apart
    /// from an explicit zero.
    /// </summary>
    public float Fmax { get; set; }

    public float Smax { get; set; }

    public float Pmax { get; set; }

    public float Stability { get; set; }

    public bool Fssynchro { get; set; }

    public bool RotTool { get; set; }

    public bool OriginL { get; set; }

    /// <summary>
    /// Nullable, unlike Tdigits and Places, which are shorts that read 0 until assigned.
    /// </summary>
    public int? ToolsNrPrefix { get; set; }

    public short Tdigits { get; set; }

    public bool Trelation { get; set; }

    public short Places { get; set; }

    public string PresetAdapter { get; set; }

    public string PresetPp { get; set; }

    public bool Chip { get; set; }

    /// <summary>
    /// Fifteen numbered strings, C1cmt through C15cmt; they are separate properties rather than an
    /// array, so code handling all of them must name each one.
    /// </summary>
    public string C1cmt { get; set; }

    public string C2cmt { get; set; }

    public string C3cmt { get; set; }

    public string C4cmt { get; set; }

    public string C5cmt { get; set; }

    public string C6cmt { get; set; }

    public string C7cmt { get; set; }

    public string C8cmt { get; set; }

    public string C9cmt { get; set; }

    public string C10cmt { get; set; }

    public string C11cmt { get; set; }

    public string C12cmt { get; set; }

    public string C13cmt { get; set; }

    public string C14cmt { get; set; }

    public string C15cmt { get; set; }

    public bool DisableTools { get; set; }

    public bool DisableToolLists { get; set; }

    public string PresetFileDef { get; set; }

    public bool ShowFs { get; set; }

    public virtual Parts ClutchNavigation { get; set; }

    public virtual MatchCodes MatchCNavigation { get; set; }

    public virtual ICollection<Locations> Locations { get; set; } = new List<Locations>();

    public virtual ICollection<ToolLists> ToolLists { get; set; } = new List<ToolLists>();

    public virtual ICollection<Tools> Tools { get; set; } = new List<Tools>();
}
