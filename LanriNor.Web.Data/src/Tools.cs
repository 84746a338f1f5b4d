/*
 * Holds the full record of one tool. Its fields cover geometry and cutting values as floats,
 * descriptive text and the C1 to C15 strings, three numbered groups of Awv, Focus, Measure, Range,
 * Form, Prog and Absolute strings, stock, lock and transfer flags, and a stored drawing.
 * Navigation properties tie it to its machine, class, CoolentTypes entry, mask, stock state and
 * note, and to collections of parts, cut data, list entries, add-ons, coordinate systems and
 * master/sub links. Required links pair a non-nullable number with a reference declared null!,
 * while optional links use nullable types on both sides.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Data;

public class Tools
{
    public int Nr { get; set; }

    public int? MachineNr { get; set; }

    public string? Descript { get; set; }

    public string? Design { get; set; }

    public string? Sort { get; set; }

    public string? KeyWord { get; set; }

    public bool Coolent { get; set; }

    public bool CenterCut { get; set; }

    public short Sense { get; set; }

    /// <summary>
    /// The non-nullable floats default to 0 on a new instance, so a stored 0 cannot be told apart
    /// from a value that was never set.
    /// </summary>
    public float Dmc { get; set; }

    public float Width { get; set; }

    public float Length { get; set; }

    public float Clength { get; set; }

    public float Cradius { get; set; }

    public float Cwidth { get; set; }

    public float Carc { get; set; }

    public float CmainArc { get; set; }

    public float Da { get; set; }

    public float Ds { get; set; }

    public float Dp { get; set; }

    public float La { get; set; }

    public float G { get; set; }

    public float P { get; set; }

    public float Xc { get; set; }

    public float V2 { get; set; }

    public float V3 { get; set; }

    public short Teeth { get; set; }

    public string? Rem { get; set; }

    public int? ClassNr { get; set; }

    public float Weight { get; set; }

    public float Price { get; set; }

    /// <summary>
    /// Pairs with StockStateNavigation. TypeOfAssemblyState.Id is also a short, and that type's
    /// Tools collection is the reverse side of this link.
    /// </summary>
    public short StockState { get; set; }

    public DateTime? Gdate { get; set; }

    public DateTime? Mdate { get; set; }

    public string? Msign { get; set; }

    public bool Transferred { get; set; }

    public bool Locked { get; set; }

    public bool Preferred { get; set; }

    /// <summary>
    /// Declared non-nullable but initialized with null!, so a new instance holds null here until it
    /// is assigned.
    /// </summary>
    public string UserId { get; set; } = null!;

    public string? OldName { get; set; }

    public string? ReplacedBy { get; set; }

    public float X1 { get; set; }

    public float Z1 { get; set; }

    public float Z1a { get; set; }

    public float X1a { get; set; }

    public float Z2 { get; set; }

    public float X2 { get; set; }

    public float Z2a { get; set; }

    public float X2a { get; set; }

    public float Z3 { get; set; }

    public float X3 { get; set; }

    public float Size { get; set; }

    /// <summary>
    /// Always holds a number, and MaskNrNavigation is typed as a non-nullable Masks, unlike the
    /// optional ClassNr and ClassNrNavigation pair.
    /// </summary>
    public short MaskNr { get; set; }

    public short Orientation { get; set; }

    public float Rcoll { get; set; }

    public float Lcoll { get; set; }

    public string? C1 { get; set; }

    public string? C2 { get; set; }

    public string? C3 { get; set; }

    public string? C4 { get; set; }

    public string? C5 { get; set; }

    public string? C6 { get; set; }

    public string? C7 { get; set; }

    public string? C8 { get; set; }

    public string? C9 { get; set; }

    public string? C10 { get; set; }

    public string? C11 { get; set; }

    public string? C12 { get; set; }

    public string? C13 { get; set; }

    public string? C14 { get; set; }

    public string? C15 { get; set; }

    /// <summary>
    /// Null when no drawing is stored. The property keeps the array reference itself, so changing
    /// that array's contents afterwards also changes this tool's data.
    /// </summary>
    public byte[]? Drawing { get; set; }

    public bool NonMetric { get; set; }

    public int? TNumber { get; set; }

    public float ToolLife { get; set; }

    public float WarningThreshold { get; set; }

    /// <summary>
    /// From here on, many values are nullable floats, so null marks a missing value, unlike the 0
    /// default of the non-nullable floats above.
    /// </summary>
    public float? Fmax { get; set; }

    public float? SiemensType { get; set; }

    public float? Stype { get; set; }

    public float? Wk { get; set; }

    public float? X1min { get; set; }

    public float? X1max { get; set; }

    public float? Z1min { get; set; }

    public float? Z1max { get; set; }

    public float? R1min { get; set; }

    public float? R1max { get; set; }

    public float? R1 { get; set; }

    public float? R1measured { get; set; }

    public float? Z0 { get; set; }

    public float? AngleA { get; set; }

    public float? AngleB { get; set; }

    /// <summary>
    /// The groups Awv1 to Absolute1, Awv2 to Absolute2 and Awv3 to Absolute3 share the same seven
    /// string fields; keep the three groups in step when adding or changing a field.
    /// </summary>
    public string? Awv1 { get; set; }

    public string? Focus1 { get; set; }

    public string? Measure1 { get; set; }

    public string? Range1 { get; set; }

    public string? Form1 { get; set; }

    public string? Prog1 { get; set; }

    public string? Absolute1 { get; set; }

    public string? Awv2 { get; set; }

    public string? Focus2 { get; set; }

    public string? Measure2 { get; set; }

    public string? Range2 { get; set; }

    public string? Form2 { get; set; }

    public string? Prog2 { get; set; }

    public string? Absolute2 { get; set; }

    public string? Awv3 { get; set; }

    public string? Focus3 { get; set; }

    public string? Measure3 { get; set; }

    public string? Range3 { get; set; }

    public string? Form3 { get; set; }

    public string? Prog3 { get; set; }

    public string? Absolute3 { get; set; }

    public string? NumberMeasurePoints { get; set; }

    public string? SpecialAdapter { get; set; }

    public DateTime? DummyTs { get; set; }

    public bool Virtual { get; set; }

    public string? ToolInfoLink { get; set; }

    public string? ToolInfoLink1 { get; set; }

    public string? ToolInfoLink2 { get; set; }

    public string? ToolInfoLink3 { get; set; }

    public bool Dmodified { get; set; }

    public int? CoolentType { get; set; }

    public string? Gsign { get; set; }

    /// <summary>
    /// Every collection starts as an empty List, while single references such as ClassNrNavigation
    /// or NoteTools start as null.
    /// </summary>
    public virtual ICollection<Camtools> Camtools { get; set; } = new List<Camtools>();

    public virtual Classes? ClassNrNavigation { get; set; }

    public virtual CoolentTypes? CoolentTypeNavigation { get; set; }

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<CutData> CutData { get; set; } = new List<CutData>();

    public virtual Machines? MachineNrNavigation { get; set; }

    public virtual Masks MaskNrNavigation { get; set; } = null!;

    public virtual NoteTools? NoteTools { get; set; }

    public virtual ICollection<Rctools> Rctools { get; set; } = new List<Rctools>();

    public virtual TypeOfAssemblyState StockStateNavigation { get; set; } = null!;

    public virtual ICollection<ToolAddOn> ToolAddOn { get; set; } = new List<ToolAddOn>();

    public virtual ICollection<ToolCoordinateSystems> ToolCoordinateSystems { get; set; } = new List<ToolCoordinateSystems>();

    public virtual ICollection<ToolDuplos> ToolDuplos { get; set; } = new List<ToolDuplos>();

    public virtual ICollection<ToolList> ToolList { get; set; } = new List<ToolList>();

    /// <summary>
    /// Holds the ToolMulti links where this tool is the master; the next collection holds those
    /// where it is the sub. A tool can appear in both.
    /// </summary>
    public virtual ICollection<ToolMulti> ToolMultiMasterNrNavigation { get; set; } = new List<ToolMulti>();

    public virtual ICollection<ToolMulti> ToolMultiSubNrNavigation { get; set; } = new List<ToolMulti>();

    public virtual ICollection<ToolParts> ToolParts { get; set; } = new List<ToolParts>();
}
