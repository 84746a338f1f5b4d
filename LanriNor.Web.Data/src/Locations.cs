/*
 * Models a location that can sit under another location and can refer to a tool crib and a tool
 * cart, which are themselves locations. Each nullable int key marks an optional link and pairs
 * with an object reference. LocationTypeId is the only non-nullable key with a matching reference,
 * LocationType.
 */
using System.Collections.Generic;

namespace LanriNor.Data;

public class Locations
{
    /// <summary>
    /// UpLocation and UpLocationId link to a parent location, and a null UpLocationId means there
    /// is no parent.
    /// </summary>
    public Locations UpLocation { get; set; }

    public int LocationId { get; set; }

    public string Name { get; set; } = null!;

    public string Address { get; set; } = null!;

    public int? UpLocationId { get; set; }

    public int? StorageLocationId { get; set; }

    public int LocationTypeId { get; set; }

    public int? AccountNr { get; set; }

    public int? MachineType { get; set; }

    public int? ToolCribId { get; set; }

    public int? ToolCartId { get; set; }

    public int? NcmachineNr { get; set; }

    public int? JobMasterId { get; set; }

    public int IsRevolverNr { get; set; }

    public int Dimensions { get; set; }

    public bool MeasuredTools { get; set; }

    public bool JustParts { get; set; }

    public int RealPlaces { get; set; }

    public int? Overload { get; set; }

    /// <summary>
    /// The picture is kept as a raw byte array and stays null until one is assigned.
    /// </summary>
    public byte[] LocationPic { get; set; }

    public virtual Accounts AccountNrNavigation { get; set; }

    public virtual ICollection<JobDuplos> JobDuplos { get; set; } = new List<JobDuplos>();

    public virtual JobMaster JobMaster { get; set; }

    /// <summary>
    /// These collections hold the locations at the other end of the ToolCart and ToolCrib
    /// self-references declared below.
    /// </summary>
    public virtual ICollection<Locations> InverseToolCart { get; set; } = new List<Locations>();

    public virtual ICollection<Locations> InverseToolCrib { get; set; } = new List<Locations>();

    public virtual ICollection<Jobs> JobsMlocation { get; set; } = new List<Jobs>();

    public virtual ICollection<Jobs> JobsToolCart { get; set; } = new List<Jobs>();

    public virtual ICollection<LocationPlaces> LocationPlaces { get; set; } = new List<LocationPlaces>();

    public virtual LocationTypes LocationType { get; set; } = null!;

    public virtual Machines MachineTypeNavigation { get; set; }

    public virtual Ncmachines NcmachineNrNavigation { get; set; }

    public virtual Locations ToolCart { get; set; }

    public virtual Locations ToolCrib { get; set; }

    /// <summary>
    /// ToolDuplos refers to locations through CurLoc and PrevLoc, so a location has two ToolDuplos
    /// collections.
    /// </summary>
    public virtual ICollection<ToolDuplos> ToolDuplosCurLocNavigation { get; set; } = new List<ToolDuplos>();

    public virtual ICollection<ToolDuplos> ToolDuplosPrevLocNavigation { get; set; } = new List<ToolDuplos>();
}
