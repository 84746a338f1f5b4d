/*
 * Entity classes for an EF Core model, holding scalar columns plus navigation properties that link
 * rows to each other. Every class is partial, so other files can add members to the same class. A
 * foreign key appears as an int or short property next to a navigation of the referenced type, and
 * the reverse side appears as a collection that starts as an empty list. Warning CS1591 is turned
 * off for the public members, and the annotations-only nullable context lets '?' mark optional
 * strings and references without the compiler reporting nullable warnings.
 */
#pragma warning disable CS1591 // Ignorieren von Warnungen beim Erstellen
#nullable enable annotations
using System;
using System.Collections.Generic;

namespace LanriNor.Data;

public partial class AccountTypes
{
    public int Nr { get; set; }

    public string? Caption { get; set; }

    /// <summary>
    /// Starts as an empty list, so code that adds to or loops over Accounts on a newly built
    /// AccountTypes never meets null; EF fills the list only when related rows are loaded or
    /// attached.
    /// </summary>
    public virtual ICollection<Accounts> Accounts { get; set; } = new List<Accounts>();
}

public partial class ActionTypes
{
    public int Nr { get; set; }

    public string? Caption { get; set; }

    public int Color { get; set; }

    public virtual ICollection<RoleActionAccounts> RoleActionAccounts { get; set; } = new List<RoleActionAccounts>();
}

public partial class AppRoleRightLinks
{
    /// <summary>
    /// Each row joins one AppUserRoles to one AppUserRights, giving a many-to-many link that both
    /// sides expose through their AppRoleRightLinks collections.
    /// </summary>
    public int UserRoleId { get; set; }

    public int AppRightId { get; set; }

    /// <summary>
    /// The null! initializer only silences the non-null annotation; the property stays null until
    /// it is assigned or the related row is loaded, so reading it on a fresh or unloaded instance
    /// gives null.
    /// </summary>
    public virtual AppUserRights AppRight { get; set; } = null!;

    public virtual AppUserRoles UserRole { get; set; } = null!;
}

public partial class AppSettings
{
    /// <summary>
    /// AppSettings, AppUserSettings and AppUserSelections share the ValC, ValL and ValB columns;
    /// ValC and ValL may be null, but ValB is a plain bool and reads false when never set.
    /// </summary>
    public string Setting { get; set; } = null!;

    public string? ValC { get; set; }

    public int? ValL { get; set; }

    public bool ValB { get; set; }
}

public partial class AppUserRights
{
    public int AppRightId { get; set; }

    public string Name { get; set; } = null!;

    public string? Description { get; set; }

    public virtual ICollection<AppRoleRightLinks> AppRoleRightLinks { get; set; } = new List<AppRoleRightLinks>();
}

public partial class AppUserRoleLinks
{
    /// <summary>
    /// Joins one AppUsers to one AppUserRoles; both navigations are required, so a link row always
    /// refers to an existing user and role.
    /// </summary>
    public int AppUserId { get; set; }

    public int UserRoleId { get; set; }

    public virtual AppUsers AppUser { get; set; } = null!;

    public virtual AppUserRoles UserRole { get; set; } = null!;
}

public partial class AppUserRoles
{
    /// <summary>
    /// AppUserRoles is the hub for role-based links: users, rights, and the Nc and RoleAction
    /// tables all reach a role through the collections below.
    /// </summary>
    public int UserRoleId { get; set; }

    public string? UserRole { get; set; }

    public virtual ICollection<AppRoleRightLinks> AppRoleRightLinks { get; set; } = new List<AppRoleRightLinks>();

    public virtual ICollection<AppUserRoleLinks> AppUserRoleLinks { get; set; } = new List<AppUserRoleLinks>();

    public virtual ICollection<NcroleFolderStati> NcroleFolderStati { get; set; } = new List<NcroleFolderStati>();

    public virtual ICollection<NcroleMachines> NcroleMachines { get; set; } = new List<NcroleMachines>();

    public virtual ICollection<NcroleObjectTypeVerbs> NcroleObjectTypeVerbs { get; set; } = new List<NcroleObjectTypeVerbs>();

    public virtual ICollection<NcroleObjectTypes> NcroleObjectTypes { get; set; } = new List<NcroleObjectTypes>();

    public virtual ICollection<RoleActionAccounts> RoleActionAccounts { get; set; } = new List<RoleActionAccounts>();

    public virtual ICollection<SiteUserRoleLinks> SiteUserRoleLinks { get; set; } = new List<SiteUserRoleLinks>();
}

public partial class AppUsers
{
    public int AppUserId { get; set; }

    public string Name { get; set; } = null!;

    public string Phash { get; set; } = null!;

    public byte[]? Data { get; set; }

    public virtual ICollection<AppUserRoleLinks> AppUserRoleLinks { get; set; } = new List<AppUserRoleLinks>();

    public virtual ICollection<AppUserSelections> AppUserSelections { get; set; } = new List<AppUserSelections>();

    public virtual ICollection<AppUserSettings> AppUserSettings { get; set; } = new List<AppUserSettings>();

    public virtual ICollection<EntityLog> EntityLog { get; set; } = new List<EntityLog>();

    public virtual ICollection<Filters> Filters { get; set; } = new List<Filters>();

    public virtual ICollection<FiltersOrder> FiltersOrder { get; set; } = new List<FiltersOrder>();

    public virtual ICollection<Wtdidlist> Wtdidlist { get; set; } = new List<Wtdidlist>();
}

public partial class AppUserSelections
{
    /// <summary>
    /// Same value columns as AppUserSettings, keyed to a user by AppUserId plus the Selection
    /// string; the AppUser navigation is required.
    /// </summary>
    public int AppUserId { get; set; }

    public string Selection { get; set; } = null!;

    public string? ValC { get; set; }

    public int? ValL { get; set; }

    public bool ValB { get; set; }

    public virtual AppUsers AppUser { get; set; } = null!;
}

public partial class AppUserSettings
{
    public int AppUserId { get; set; }

    public string Setting { get; set; } = null!;

    public string? ValC { get; set; }

    public int? ValL { get; set; }

    public bool ValB { get; set; }

    public virtual AppUsers AppUser { get; set; } = null!;
}

public partial class Cams
{
    public int Id { get; set; }

    public string? Name { get; set; }

    public string? Tag { get; set; }

    public bool Visible { get; set; }

    public virtual ICollection<Camtools> Camtools { get; set; } = new List<Camtools>();
}

public partial class Camtools
{
    public int Id { get; set; }

    /// <summary>
    /// CamId and ToolNr are both nullable, so a Camtools row may exist with no camera or no tool;
    /// the matching navigations are nullable too.
    /// </summary>
    public int? CamId { get; set; }

    public int? ToolNr { get; set; }

    public bool Transferred { get; set; }

    public bool UserModel { get; set; }

    public string? UserModelName { get; set; }

    public virtual Cams? Cam { get; set; }

    public virtual Tools? ToolNrNavigation { get; set; }
}

public partial class Classes
{
    public int Nr { get; set; }

    public string Name { get; set; } = null!;

    public string? Comment { get; set; }

    public int ClassGroup2Nr { get; set; }

    public byte[]? ClassPic { get; set; }

    public DateTime? DummyTs { get; set; }

    /// <summary>
    /// A navigation named after its foreign key with a Navigation suffix belongs to that key, here
    /// ClassGroup2Nr; the same pairing holds for every other NrNavigation property in these
    /// classes.
    /// </summary>
    public virtual ClassGroups2 ClassGroup2NrNavigation { get; set; } = null!;

    public virtual ICollection<CoordinatesBase> CoordinatesBase { get; set; } = new List<CoordinatesBase>();

    public virtual ICollection<Parts> Parts { get; set; } = new List<Parts>();

    public virtual ICollection<Tools> Tools { get; set; } = new List<Tools>();
}

public partial class ClassGroups1
{
    public int Nr { get; set; }

    public string? Name { get; set; }

    public virtual ICollection<ClassGroups2> ClassGroups2 { get; set; } = new List<ClassGroups2>();
}

public partial class ClassGroups2
{
    public int Nr { get; set; }

    public string Name { get; set; } = null!;

    public int ClassGroup1Nr { get; set; }

    public virtual ClassGroups1 ClassGroup1NrNavigation { get; set; } = null!;

    public virtual ICollection<Classes> Classes { get; set; } = new List<Classes>();
}

public partial class CoolentTypes
{
    public int Nr { get; set; }

    public string CoolentType { get; set; } = null!;

    public virtual ICollection<CutData> CutData { get; set; } = new List<CutData>();

    public virtual ICollection<Tools> Tools { get; set; } = new List<Tools>();
}

public partial class CoordinateAttachment
{
    public int AttachmentId { get; set; }

    public int? Coordinate { get; set; }

    public string? Descript { get; set; }

    public int? Match { get; set; }

    /// <summary>
    /// MatchMode is a non-nullable short whose navigation is required, while Match is an optional
    /// int with a nullable navigation, so an attachment always has a match mode but may lack a
    /// match code.
    /// </summary>
    public short MatchMode { get; set; }

    public float MatchMin { get; set; }

    public float MatchMax { get; set; }

    public short Following { get; set; }

    public virtual CoordinatesBase? CoordinateNavigation { get; set; }

    public virtual TypeOfMatchMode MatchModeNavigation { get; set; } = null!;

    public virtual MatchCodes? MatchNavigation { get; set; }
}

public partial class CoordinatesBase
{
    public int CoordinateId { get; set; }

    /// <summary>
    /// Origin points back into CoordinatesBase, letting one coordinate system hang under another;
    /// OriginNavigation is the parent and InverseOriginNavigation lists the children.
    /// </summary>
    public int? Origin { get; set; }

    public int CoordinateType { get; set; }

    public string Descript { get; set; } = null!;

    public double Tx { get; set; }

    public double Ty { get; set; }

    public double Tz { get; set; }

    /// <summary>
    /// Nullable, so a coordinate may carry no axis order type; RaxisOrderTypeNavigation is null in
    /// that case.
    /// </summary>
    public short? RaxisOrderType { get; set; }

    public double Rx { get; set; }

    public double Ry { get; set; }

    public double Rz { get; set; }

    public int? Class { get; set; }

    public int? D { get; set; }

    public int? H { get; set; }

    public virtual ICollection<CoordinateAttachment> CoordinateAttachment { get; set; } = new List<CoordinateAttachment>();

    public virtual Classes? ClassNavigation { get; set; }

    public virtual CoordinateTypes CoordinateTypeNavigation { get; set; } = null!;

    public virtual ICollection<CoordinatesBase> InverseOriginNavigation { get; set; } = new List<CoordinatesBase>();

    public virtual CoordinatesBase? OriginNavigation { get; set; }

    public virtual ICollection<PartCoordinateSystems> PartCoordinateSystems { get; set; } = new List<PartCoordinateSystems>();

    public virtual TypeOfAxisOrder? RaxisOrderTypeNavigation { get; set; }

    public virtual ICollection<ToolCoordinateSystems> ToolCoordinateSystems { get; set; } = new List<ToolCoordinateSystems>();

    public virtual ICollection<ToolListCoordinateSystems> ToolListCoordinateSystems { get; set; } = new List<ToolListCoordinateSystems>();

    public virtual ICollection<ToolPartCoordinateSystems> ToolPartCoordinateSystems { get; set; } = new List<ToolPartCoordinateSystems>();
}

public partial class CoordinateTypes
{
    public short OwnerNr { get; set; }

    public short Nr { get; set; }

    public int Id { get; set; }

    /// <summary>
    /// Optional link to MasksSub, while OwnerNr and Csisotype are non-nullable with required
    /// navigations.
    /// </summary>
    public short? MasksSubNr { get; set; }

    public string Descript { get; set; } = null!;

    public short Csisotype { get; set; }

    public string? PresetString { get; set; }

    public string? Camstring { get; set; }

    public byte[]? Image { get; set; }

    public virtual TypeOfCsiso CsisotypeNavigation { get; set; } = null!;

    public virtual ICollection<CoordinatesBase> CoordinatesBase { get; set; } = new List<CoordinatesBase>();

    public virtual MasksSub? MasksSubNrNavigation { get; set; }

    public virtual Owner OwnerNrNavigation { get; set; } = null!;
}

public partial class CustomData
{
    /// <summary>
    /// CustomData attaches values to other entities; each of the nullable ids below points to a
    /// different table, and any subset of them may be filled on one row.
    /// </summary>
    public int Nr { get; set; }

    public string? Cnamespace { get; set; }

    public string? Cname { get; set; }

    public int? Pos { get; set; }

    public string? ValC { get; set; }

    public int? ValL { get; set; }

    public double? ValF { get; set; }

    public bool? ValB { get; set; }

    public DateTime? ValD { get; set; }

    /// <summary>
    /// Gdate and Mdate are non-nullable, so an unset one reads DateTime.MinValue rather than null,
    /// unlike ValD.
    /// </summary>
    public DateTime Gdate { get; set; }

    public string? Guser { get; set; }

    public DateTime Mdate { get; set; }

    public string? Muser { get; set; }

    public int? PartId { get; set; }

    public int? ToolNr { get; set; }

    public int? ToolListNr { get; set; }

    public int? CutDataNr { get; set; }

    public int? NcfolderNr { get; set; }

    public int? NcobjectsFilesNr { get; set; }

    public int? JobId { get; set; }

    public int? ToolDuploId { get; set; }

    /// <summary>
    /// ToolListToolNr targets the ToolList class through ToolListToolNrNavigation, separate from
    /// ToolListNr, which targets ToolLists.
    /// </summary>
    public int? ToolListToolNr { get; set; }

    /// <summary>
    /// The foreign key is JobDuplosId and its navigation is JobDuplos, without the Nr or Navigation
    /// naming used elsewhere.
    /// </summary>
    public int? JobDuplosId { get; set; }

    public virtual CutData? CutDataNrNavigation { get; set; }

    public virtual Jobs? Job { get; set; }

    public virtual JobDuplos? JobDuplos { get; set; }

    public virtual Ncfolders? NcfolderNrNavigation { get; set; }

    public virtual NcobjectsFiles? NcobjectsFilesNrNavigation { get; set; }

    public virtual Parts? Part { get; set; }

    public virtual ToolDuplos? ToolDuplo { get; set; }

    public virtual ToolLists? ToolListNrNavigation { get; set; }

    public virtual ToolList? ToolListToolNrNavigation { get; set; }

    public virtual Tools? ToolNrNavigation { get; set; }
}

public partial class CutData
{
    public int Nr { get; set; }

    public int? PartId { get; set; }

    public int? ToolNr { get; set; }

    /// <summary>
    /// MatClassNr is the only non-nullable foreign key in CutData, so every row needs a MatClasses
    /// row; part, tool, material, coolant and cut type are all optional.
    /// </summary>
    public int MatClassNr { get; set; }

    public int? MaterialNr { get; set; }

    public float Ap { get; set; }

    public float Ae { get; set; }

    public float Dm { get; set; }

    public string? Rem { get; set; }

    /// <summary>
    /// Vc, Fz, S, F and the other numeric columns default to zero when unset, as they are value
    /// types without '?'.
    /// </summary>
    public float Vc { get; set; }

    public float Fz { get; set; }

    public float Time { get; set; }

    public float P { get; set; }

    public int S { get; set; }

    public float F { get; set; }

    public short Teeth { get; set; }

    public float L { get; set; }

    public float Tc { get; set; }

    public bool Metric { get; set; }

    public int? CoolentType { get; set; }

    public int? TypeOfCut { get; set; }

    public int? NumericToolId { get; set; }

    public string? TextToolId { get; set; }

    public virtual CoolentTypes? CoolentTypeNavigation { get; set; }

    public virtual ICollection<CustomData> CustomData { get; set; } = new List<CustomData>();

    public virtual MatClasses MatClassNrNavigation { get; set; } = null!;

    public virtual Materials? MaterialNrNavigation { get; set; }

    public virtual Parts? Part { get; set; }

    public virtual Tools? ToolNrNavigation { get; set; }

    public virtual TypeOfCut? TypeOfCutNavigation { get; set; }
}

public partial class DataPaths
{
    public int Nr { get; set; }

    /// <summary>
    /// UpNr refers to another DataPaths row, building a tree: UpNrNavigation is the parent,
    /// InverseUpNrNavigation the children, and a null UpNr marks a top-level entry.
    /// </summary>
    public int? UpNr { get; set; }

    public int? Pos { get; set; }

    public string Dpname { get; set; } = null!;

    public bool IsDataPath { get; set; }

    public string? DisplayName { get; set; }

    public string? DataPath { get; set; }

    public int? WorkstationId { get; set; }

    public virtual ICollection<DataPaths> InverseUpNrNavigation { get; set; } = new List<DataPaths>();

    public virtual DataPaths? UpNrNavigation { get; set; }

    public virtual Workstations? Workstation { get; set; }
}

public partial class EntityLog
{
    public int Id { get; set; }

    /// <summary>
    /// Entity and EntityKey name a logged row by string and number with no navigation, so EF does
    /// not check that the referenced row exists; only the user and workstation are real foreign
    /// keys.
    /// </summary>
    public string Entity { get; set; } = null!;

    public int EntityKey { get; set; }

    public int? AppUserId { get; set; }

    public int? WorkstationId { get; set; }

    public DateTime Timestamp { get; set; }

    /// <summary>
    /// Nullable, so a log row may have no state.
    /// </summary>
    public short? LogState { get; set; }

    public virtual AppUsers? AppUser { get; set; }

    public virtual Workstations? Workstation { get; set; }
}

public partial class Filters
{
    public int Id { get; set; }

    /// <summary>
    /// AppUserId is nullable, so a filter may belong to no user.
    /// </summary>
    public int Context { get; set; }

    public string Caption { get; set; } = null!;

    public int? AppUserId { get; set; }

    public string? XmlInfo { get; set; }

    public virtual AppUsers? AppUser { get; set; }

    public virtual ICollection<FiltersOrder> FiltersOrder { get; set; } = new List<FiltersOrder>();
}

public partial class FiltersOrder
{
    /// <summary>
    /// Gives each user their own position for a filter; both navigations are required, so a row
    /// always refers to an existing user and filter.
    /// </summary>
    public int AppUserId { get; set; }

    public int FilterId { get; set; }

    public int Pos { get; set; }

    public virtual AppUsers AppUser { get; set; } = null!;

    public virtual Filters Filter { get; set; } = null!;
}

public partial class Groups
{
    public short OwnerNr { get; set; }

    public short Nr { get; set; }

    public int Id { get; set; }

    /// <summary>
    /// GroupId refers to another Groups row, forming a hierarchy with Group as parent and
    /// InverseGroup as children; a null GroupId means no parent.
    /// </summary>
    public int? GroupId { get; set; }

    public short Pos { get; set; }

    public string? Name1 { get; set; }

    public string? Name2 { get; set; }

    public string? Rem1 { get; set; }

    public string? Rem2 { get; set; }

    public bool Active { get; set; }

    public bool UpperGroup { get; set; }

    public byte[]? Pic { get; set; }

    public virtual Groups? Group { get; set; }

    public virtual ICollection<Groups> InverseGroup { get; set; } = new List<Groups>();

    public virtual ICollection<Parts> Parts { get; set; } = new List<Parts>();

    public virtual Owner OwnerNrNavigation { get; set; } = null!;
}

public partial class JobAddOn
{
    public int Nr { get; set; }

    /// <summary>
    /// JobId and ApartId are required, and Apart points to a Parts row; JobDuploId is optional, so
    /// an add-on may apply to the whole job rather than to one duplo.
    /// </summary>
    public int JobId { get; set; }

    public int ApartId { get; set; }

    public int? JobDuploId { get; set; }

    public short Pos { get; set; }

    public short Nbr { get; set; }

    public string? Rem { get; set; }

    public string? How { get; set; }

    public virtual Parts Apart { get; set; } = null!;

    public virtual Jobs Job { get; set; } = null!;

    public virtual JobDuplos? JobDuplo { get; set; }
}
