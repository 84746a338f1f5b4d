/*
 * Represents one part with its keys, descriptive texts, pricing and stock fields, boolean kind
 * flags, three numbered match-code slots plus one MatchM slot, numeric limits and influence
 * values, free user fields and references to many related records. Each related record appears as
 * a scalar key next to a navigation property of the related type. The two are separate members, so
 * setting one never updates the other. Where a key has a navigation, a nullable key has a nullable
 * navigation and a required key has a non-nullable one that starts as null!.
 */
using System;
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class Parts
{
    /// <summary>
    /// OwnerNr is a short like Owner.Nr; Owner lists its parts in Owner.Parts, and this side holds
    /// OwnerNrNavigation.
    /// </summary>
    public short OwnerNr { get; set; }

    public short Nr { get; set; }

    public int Id { get; set; }

    public int GroupId { get; set; }

    /// <summary>
    /// PartPicId is nullable and PartPic is declared nullable, so a part need not have a picture;
    /// this class does not keep the two in step.
    /// </summary>
    public int? PartPicId { get; set; }

    public short MaskNr { get; set; }

    public int? Uclass { get; set; }

    public int? Unr { get; set; }

    public string? Mid { get; set; }

    public string? KeyWord { get; set; }

    public string? Descript { get; set; }

    public string? Sort { get; set; }

    public string? Design { get; set; }

    public string? Adapt { get; set; }

    public string? Dinnorm { get; set; }

    public string? Rem1 { get; set; }

    public string? Rem2 { get; set; }

    /// <summary>
    /// Oprice and Oquant are non-nullable, so an unset value reads as 0, not as missing.
    /// </summary>
    public float Oprice { get; set; }

    public string? Ostock { get; set; }

    public bool Ostandard { get; set; }

    public string? Ounit { get; set; }

    public int Oquant { get; set; }

    public string? Otext { get; set; }

    public string? Uid { get; set; }

    public string? Urem { get; set; }

    public DateTime? Umdate { get; set; }

    public string? Usign { get; set; }

    public bool Uactiv { get; set; }

    /// <summary>
    /// The boolean flags default to false on a new instance, and nothing here stops several of them
    /// from being true at once.
    /// </summary>
    public bool Standard { get; set; }

    public bool Cutter { get; set; }

    public bool AddOn { get; set; }

    public bool NameGiving { get; set; }

    public bool Adapter { get; set; }

    public bool Clutch { get; set; }

    public bool MultiC { get; set; }

    public bool MeasurePoint { get; set; }

    /// <summary>
    /// Each of the three numbered slots has the same layout: an optional MatchC key, a short
    /// MatchCmode and float MatchCmin and MatchCmax bounds. A slot with a null MatchC still holds a
    /// mode and bounds, which default to 0.
    /// </summary>
    public int? MatchC1 { get; set; }

    public short MatchCmode1 { get; set; }

    public float MatchCmin1 { get; set; }

    public float MatchCmax1 { get; set; }

    public int? MatchC2 { get; set; }

    public short MatchCmode2 { get; set; }

    public float MatchCmin2 { get; set; }

    public float MatchCmax2 { get; set; }

    public int? MatchC3 { get; set; }

    public short MatchCmode3 { get; set; }

    public float MatchCmin3 { get; set; }

    public float MatchCmax3 { get; set; }

    public short Following { get; set; }

    /// <summary>
    /// MatchM1 follows the same pattern, but with a single MatchSize1 in place of a min and a max.
    /// </summary>
    public int? MatchM1 { get; set; }

    public short MatchMmode1 { get; set; }

    public float MatchSize1 { get; set; }

    public string? Isonorm { get; set; }

    public bool NonMetric { get; set; }

    public float Dmc { get; set; }

    public string? How { get; set; }

    public bool AdjDm { get; set; }

    public bool Dmchange { get; set; }

    public float Dmmin { get; set; }

    public float Dmmax { get; set; }

    public float Clength { get; set; }

    public float Length { get; set; }

    public float Zinfluence { get; set; }

    public bool AdjZ { get; set; }

    public float Zmin { get; set; }

    public float Zmax { get; set; }

    public float Cwidth { get; set; }

    public float Xinfluence { get; set; }

    public bool AdjArc { get; set; }

    public float CmainArc { get; set; }

    public float CfreeArc { get; set; }

    public float Cradius { get; set; }

    public float Carc { get; set; }

    public short ArcInfluence { get; set; }

    public float Dmconflict { get; set; }

    public float Zconflict { get; set; }

    public float Dmnose { get; set; }

    public float Znose { get; set; }

    public short Teeth { get; set; }

    public float Weight { get; set; }

    public short Sense { get; set; }

    public bool Coolent { get; set; }

    public bool CenterCut { get; set; }

    /// <summary>
    /// U1 to U9 are optional strings; O1 to O5 are non-nullable floats, while O6 to O9 are optional
    /// strings.
    /// </summary>
    public string? U1 { get; set; }

    public string? U2 { get; set; }

    public string? U3 { get; set; }

    public string? U4 { get; set; }

    public string? U5 { get; set; }

    public string? U6 { get; set; }

    public string? U7 { get; set; }

    public string? U8 { get; set; }

    public string? U9 { get; set; }

    public float O1 { get; set; }

    public float O2 { get; set; }

    public float O3 { get; set; }

    public float O4 { get; set; }

    public float O5 { get; set; }

    public string? O6 { get; set; }

    public string? O7 { get; set; }

    public string? O8 { get; set; }

    public string? O9 { get; set; }

    /// <summary>
    /// From here on, every field is nullable except WearPart and IsUnique, so a missing value is
    /// stored as null rather than a default.
    /// </summary>
    public float? SpinArc { get; set; }

    public short? SpinDir { get; set; }

    public float? NeckDia { get; set; }

    public float? UseLength { get; set; }

    public string? InfoLink { get; set; }

    public string? InfoLink1 { get; set; }

    public string? InfoLink2 { get; set; }

    public string? InfoLink3 { get; set; }

    public short WearPart { get; set; }

    public int? PackageSize { get; set; }

    public bool IsUnique { get; set; }

    public float? Yinfluence { get; set; }

    public short? ArcInfluenceX { get; set; }

    public short? ArcInfluenceZ { get; set; }

    public short? MasksSubNr { get; set; }

    public DateTime? Gdate { get; set; }

    public string? Gsign { get; set; }

    public float? MaxSpindleSpeed { get; set; }

    public float? GearRatioIn { get; set; }

    public float? GearRatioOut { get; set; }

    public bool? GearReverse { get; set; }

    /// <summary>
    /// Collections start as empty lists, so callers can add to them without null checks.
    /// </summary>
    public virtual ICollection<Actions> Actions { get; set; } = new List<Actions>();

    public virtual Groups Group { get; set; } = null!;

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual ICollection<CutData> CutData { get; set; } = new List<CutData>();

    public virtual ICollection<JobAddOn> JobAddOn { get; set; } = new List<JobAddOn>();

    public virtual ICollection<Machines> Machines { get; set; } = new List<Machines>();

    public virtual Masks MaskNrNavigation { get; set; } = null!;

    /// <summary>
    /// All three MatchC navigations and MatchM1Navigation target MatchCodes, while their mode
    /// navigations all target TypeOfMatchMode.
    /// </summary>
    public virtual MatchCodes? MatchC1Navigation { get; set; }

    public virtual MatchCodes? MatchC2Navigation { get; set; }

    public virtual MatchCodes? MatchC3Navigation { get; set; }

    public virtual TypeOfMatchMode MatchCmode1Navigation { get; set; } = null!;

    public virtual TypeOfMatchMode MatchCmode2Navigation { get; set; } = null!;

    public virtual TypeOfMatchMode MatchCmode3Navigation { get; set; } = null!;

    public virtual MatchCodes? MatchM1Navigation { get; set; }

    public virtual TypeOfMatchMode MatchMmode1Navigation { get; set; } = null!;

    public virtual NoteParts? NoteParts { get; set; }

    public virtual Owner OwnerNrNavigation { get; set; } = null!;

    /// <summary>
    /// PartAddOn holds two Parts references, Apart and Part, and these two collections are named
    /// for those two sides.
    /// </summary>
    public virtual ICollection<PartAddOn> PartAddOnApart { get; set; } = new List<PartAddOn>();

    public virtual ICollection<PartAddOn> PartAddOnPart { get; set; } = new List<PartAddOn>();

    public virtual ICollection<PartCoordinateSystems> PartCoordinateSystems { get; set; } = new List<PartCoordinateSystems>();

    public virtual PartPics? PartPic { get; set; }

    public virtual ICollection<Rcparts> Rcparts { get; set; } = new List<Rcparts>();

    /// <summary>
    /// Sense and SpinDir both resolve to TypeOfRotation; Sense is a required short, while SpinDir
    /// is optional.
    /// </summary>
    public virtual TypeOfRotation SenseNavigation { get; set; } = null!;

    public virtual ICollection<SiteParts> SiteParts { get; set; } = new List<SiteParts>();

    public virtual TypeOfRotation? SpinDirNavigation { get; set; }

    public virtual ICollection<ToolAddOn> ToolAddOn { get; set; } = new List<ToolAddOn>();

    public virtual ICollection<ToolListAddOn> ToolListAddOn { get; set; } = new List<ToolListAddOn>();

    public virtual ICollection<ToolParts> ToolParts { get; set; } = new List<ToolParts>();

    public virtual Classes? UclassNavigation { get; set; }

    /// <summary>
    /// WearPart is a required short, so this navigation is non-nullable and stays null until it is
    /// assigned.
    /// </summary>
    public virtual TypeOfWearPart WearPartNavigation { get; set; } = null!;
}
